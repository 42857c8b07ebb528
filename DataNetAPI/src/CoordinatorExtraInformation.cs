/*
 * Holds a radio network's channel, two-byte network ID and lock flag, and records when the lock
 * flag last flipped. SetNetworkParameters writes all four values at once and reports whether the
 * channel or ID differ from before. It sets the lock flag through the property setter, so a real
 * flip stamps the change time. NetworkString formats channel and ID as dotted decimals.
 * Serialization goes through ISerializable, and GetObjectData must write the same four named
 * entries that the deserializing constructor reads.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using IxtaVex.Devices;

namespace DataNetAPI
{
  /// <summary>
  /// contains the information of a coordinator device - special fields that receivers can have
  /// </summary>
  [Serializable]
  [Browsable(false)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class CoordinatorExtraInformation : ISerializable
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
        // Channel first, then both ID bytes in decimal: channel 11 with ID bytes 0x1A and 0x02
        // gives "11.26.2".
        return NetworkChannel.ToString() +
                        "." + _NetworkID[0].ToString() +
                        "." + _NetworkID[1].ToString();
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
        // The time is stamped only on an actual flip, so setting the same value again keeps the
        // earlier timestamp.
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

    public CoordinatorExtraInformation()
    {
      _NetworkID[0] = 0;
      _NetworkID[1] = 0;
    }
   
    /// <summary>
    /// set new network parameters
    /// </summary>
    /// <param name="NetworkChannel"></param>
    /// <param name="NetworkIDByte1"></param>
    /// <param name="NetworkIDByte2"></param>
    /// <param name="NetworkIsLocked"></param>
    public Boolean SetNetworkParameters(Byte NetworkChannel, Byte NetworkIDByte1, Byte NetworkIDByte2, Boolean NetworkIsLocked)
    {
      Boolean TheyChanged = false;


      // Lock status is not part of this test, so a call that only flips the lock returns false
      // even though the change time is updated.
      if ((this.NetworkChannel != NetworkChannel) || (_NetworkID[0] != NetworkIDByte1) || (_NetworkID[1] != NetworkIDByte2))
        TheyChanged = true;


      this.NetworkChannel = NetworkChannel;
      _NetworkID[0] = NetworkIDByte1;
      _NetworkID[1] = NetworkIDByte2;
      // Uses the property rather than the field so that a lock flip updates
      // _TimeOfLockUnlockChange.
      NetworkLockStatus = NetworkIsLocked;

      return TheyChanged;
    }




    #region Serialize Part


    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public CoordinatorExtraInformation(SerializationInfo info, StreamingContext ctxt)
    {
      try
      {

        // A missing key or a type mismatch throws here. The catch logs it instead of rethrowing,
        // so the object keeps the values already read and the field initializer values for the
        // rest.
        _NetworkChannel = (byte)info.GetValue("_NetworkChannel", typeof(byte));
        _NetworkID = (byte[])info.GetValue("_NetworkID", typeof(byte[]));
        _NetworkLockStatus = (Boolean)info.GetValue("_NetworkLockStatus", typeof(Boolean));
        _TimeOfLockUnlockChange = (DateTime)info.GetValue("_TimeOfLockUnlockChange", typeof(DateTime));


      }
      catch (Exception ex)
      {
        GenericDevice.WriteToLog("ERROR DataNetAPI.CoordinatorExtraInformation CoordinatorExtraInformation - " + ex.Message);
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
        // Key names must match those read in the deserializing constructor, or the stored values
        // will not be restored.
        info.AddValue("_NetworkChannel", _NetworkChannel, typeof(byte));
        info.AddValue("_NetworkID", _NetworkID, typeof(byte[]));
        info.AddValue("_NetworkLockStatus", _NetworkLockStatus, typeof(Boolean));
        info.AddValue("_TimeOfLockUnlockChange", _TimeOfLockUnlockChange, typeof(DateTime));
      }
      catch (Exception ex)
      {
        GenericDevice.WriteToLog("ERROR DataNetAPI.CoordinatorExtraInformation GetObjectData - " + ex.Message);
      }
    }
    #endregion
  }

}
