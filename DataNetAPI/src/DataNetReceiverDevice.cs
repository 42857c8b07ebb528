using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel;
using AuxiliaryLibrary.Tools;
using System.Linq;

using IxtaVex.Devices;

namespace DataNetAPI
{
	/// <summary>
	/// contains the information of a coordinator device - special fields that receivers can have
	/// </summary>
	[Serializable]
	public class DataNetReceiverDevice : DataNetDevice, ISerializable
	{
		#region Fields

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public DataNetNetworkInformation _DataNetNetworkInfo;


		#endregion

		#region Properties
    
		/// <summary>
		/// the information entry holding network and coordinator information
		/// </summary>
		public DataNetNetworkInformation DataNetNetworkInfo
		{
			get
			{
				return _DataNetNetworkInfo;
			}
			set
			{
				_DataNetNetworkInfo = value;
			}
		}



			/// <summary>
		/// all the logger serial numbers that the orginal receiver allow to connect to it - this is needed beacuse when you are reading a substitute receiver data its file,
		/// there is no information about the loggers that are allowd for it - so I need to find if eerver filter is working and retrive the list of the original receiver
		/// to make the filter works corectly
		/// </summary>
		public List<uint> FilterDeviceList
		{
			get
			{
				// A receiver that is not a substitute always uses its own list, which may be null
				// if the setter was bypassed or deserialization stored null.
				if (!IsSubstituteReceiver)
				{
					return _AllowedLoggerList;
				}

				// A substitute receiver's file has no allowed-logger list, so the list is borrowed
				// from the first non-substitute receiver whose channel and both network ID bytes
				// match this one.
				foreach (DataNetDevice DataNetDeviceInfo in SettingsFile.DataNetAPISettings.DataNetDeviceInfoList)
				{
					if (DataNetDeviceInfo is DataNetReceiverDevice)
					{
						DataNetReceiverDevice DataNetReceiverDeviceInfo = (DataNetReceiverDevice)(DataNetDeviceInfo);
						// same network
						if ((!DataNetReceiverDeviceInfo.IsSubstituteReceiver) && (DataNetNetworkInfo.Equals(DataNetReceiverDeviceInfo.DataNetNetworkInfo)) )
						{
							// The original receiver's list instance itself is returned, so changes
							// made through it also change the original receiver's filter.
							return DataNetReceiverDeviceInfo._AllowedLoggerList;
						}

					}
				}

				// no original receiver
				if (_AllowedLoggerList == null)
				{
					_AllowedLoggerList = new List<uint>();
				}
				return _AllowedLoggerList;
        
			}
			set
			{
				// Assigning null is turned into an empty list, so after this setter the field is
				// never null.
				_AllowedLoggerList = value;
				if (_AllowedLoggerList == null)
				{
					_AllowedLoggerList = new List<uint>();
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public List<uint> _AllowedLoggerList = new List<uint>();


    
		/// <summary>
		/// the network name
    /// this field is optional in the firmware, normaly the reading software do not save this data an asks this data from the receiver
		/// </summary>
		public string NetworkName
		{
			get
			{
				return _NetworkName;
			}
			set
			{
				_NetworkName = value;
			}
		}
    

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string _NetworkName = "";

    
    
    
    /// <summary>
    /// does this receiver supports the commands - get network name
    /// </summary>
    public bool SupportsNetworkName
    {
      get
      {
        // Network name commands need firmware strictly above 2.4; exactly 2.4 is reported as
        // unsupported.
        return base.FirmwareVersion > 2.4f; 
      }
    }
    


		/// <summary>
		/// Device name and details information string - this is to save in the DB
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string DeviceNameInformationStringForDB
		{
			get
			{
				// Both real and substitute receivers are identified in the DB by network name plus
				// network ID instead of the base device text.
				if (DeviceType == DeviceTypeEnum.ZigBeeCoordinator || DeviceType == DeviceTypeEnum.SubstituteReceiver)
				{
					return NetworkNameFullString + " ; " +NetworkIDFullString; 
				}
				return base.DeviceNameInformationStringForDB;
			}
		}

		#endregion

		#region Methods


		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static DataNetReceiverDevice Create(DataNetDevice DataNetDeviceInfo)
		{
			try
			{
				// The base device fields are merged into a new receiver object, then network
				// information starts empty (channel 0, ID 0.0, unlocked) rather than taken from
				// the source.
				DataNetReceiverDevice DataNetReceiverDeviceInfo = Transformation.Merge<DataNetReceiverDevice>(DataNetDeviceInfo);
				DataNetReceiverDeviceInfo.DataNetNetworkInfo = new DataNetNetworkInformation();
				return DataNetReceiverDeviceInfo;
			}
			catch (Exception ex)
			{
				// Rethrowing with "throw ex" resets the stack trace to this method.
				throw ex;
			}
		}

		/// <summary>
		/// Guards GetObjectData so one receiver's fields are written under a single lock.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		private object DataNetReceiverDeviceLock = new object();


		#region Init Calls


		/// <summary>
		/// The device type is passed as 255 and no coordinator is attached, so the commands below
		/// return ConnectionProblem until one is set.
		/// </summary>
		public DataNetReceiverDevice() : base ((DeviceTypeEnum)255,null)
		{
			DataNetNetworkInfo = new DataNetNetworkInformation();
      IxtaVex.Devices.GenericDevice.WriteToLog("DataNetReceiverDevice");
		}

    
    
		/// <summary>
		/// Construnctor used to create a coordinator device
		/// </summary>
    /// <param name="MyCoordinator">reference to the holding coordiantor</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public DataNetReceiverDevice(Coordinator MyCoordinator) : base((DeviceTypeEnum)255,MyCoordinator)
    {
      DataNetNetworkInfo = new DataNetNetworkInformation();
      IxtaVex.Devices.GenericDevice.WriteToLog("DataNetReceiverDevice");
    }
		#endregion


		#region Comamnds

		/// <summary>
		/// lock or unlock the network
		/// </summary>
		/// <param name="Enable"></param>
		/// <returns></returns>
    public APIResult LockNetwork(bool Enable)
		{
			// Network commands are only valid on a coordinator; a substitute receiver gets
			// WrongDeviceType before any connection check.
			if (DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
			{
				return APIResult.WrongDeviceType;
			}

			if (MyCoordinator == null)
			{
				return APIResult.ConnectionProblem;
			}
      
      return MyCoordinator.LockUnlockNetwork(Enable); 
      
		}

		/// <summary>
		/// form new network
		/// </summary>
    /// <returns></returns>
    public APIResult FormNewNetwork()
		{
			if (DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
			{
				return APIResult.WrongDeviceType;
			}

			if (MyCoordinator == null)
			{
				return APIResult.ConnectionProblem;
			}

      return MyCoordinator.FormNewNetwork();

		}

      
		/// <summary>
		/// refresh the network
		/// </summary>
		/// <returns></returns>
    public APIResult RefreshNetwork()
		{
      
			if (DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
			{
				return APIResult.WrongDeviceType;
			}

			if (MyCoordinator == null)
			{
				return APIResult.ConnectionProblem;
			}
      return MyCoordinator.RefreshNetwork();
		}





    /// <summary>
    /// set the netowrk external alarm status
    /// </summary>
    /// <param name="ExternalAlarmStatus"></param>
    /// <returns></returns>
    public APIResult SetExternalAlarmStatus(bool ExternalAlarmStatus)
    {
      if (DeviceType != DeviceTypeEnum.ZigBeeCoordinator)
      {
        return APIResult.WrongDeviceType;
      }

      if (MyCoordinator == null)
      {
        return APIResult.ConnectionProblem;
      }
      return MyCoordinator.SetExternalAlarmStatus(ExternalAlarmStatus);
    }



   


		#endregion


    /// <summary>
    /// This function will be implemented in derived class to create the header for each file that is created by the software
    /// </summary>
    /// <param name="MessageTime"></param>
    /// <param name="ShowAlarmString"></param>
    /// <returns></returns>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string CreateMessageHeader(DateTime MessageTime, bool ShowAlarmString)
    {
      string Message;
   
      Message = SettingsFile.BaseSettings.ProductName + " ";

      // The alarm text is appended on the product line, before the first line break.
      if (ShowAlarmString)
        Message += SettingsFile.BaseSettings.GetString("MSG265");

      Message += "\n";

      if (IsReceiver)
      {
				// Older firmware cannot report a network name, so a generic "Receiver" line is
				// used instead of an empty name.
				if (SupportsNetworkName)
				{
					Message += "Network " + NetworkName + "\n";
				}
				else
				{
					Message += "Receiver\n"; 
				}
      }
      else
      {
        Message += SettingsFile.BaseSettings.GetString("MSG103") + " " + Comment + " \n";
      }

      // Header lines end with a space before the newline, matching the other lines of the file
      // header.
      Message += SettingsFile.BaseSettings.GetString("MSG529") + " " + SerialNumber.ToString() + " " + "\n";
      Message += MessageTime.ToString(SettingsFile.BaseSettings.DateTimeFormat) + " " + "\n";

     

      return Message;
    }





    /// <summary>
    /// This function will be implemented in derived class to create the header for the SMS message 
    /// </summary>
    /// <param name="MessageTime"></param>
    /// <returns></returns>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string  CreateSMSMessageHeader(DateTime MessageTime)
    {
      string Message;
      
      // SMS header is one line with comma separators, e.g. "Product - Network Lab, S/N 1234,
      // <time>".
      Message = SettingsFile.BaseSettings.ProductName + " - ";


      if (IsReceiver)
      {
				if (SupportsNetworkName)
				{
					Message += "Network " + NetworkName + ", ";
				}
				else
				{
					Message += "Receiver, ";
				}
      }
      else
      {
        Message += Comment + ", ";
      }

      Message += "S/N " + SerialNumber.ToString() + ", ";
      Message += MessageTime.ToString(SettingsFile.BaseSettings.DateTimeFormat);

      return Message;
    }

    


		/// <summary>
		/// what functions does this device support now per the informaion this device can supply 
    /// example: asume a tracer supports function x; but now he does not have the required firmware version 
    /// --> return that item not supported when asking required executing it
		/// </summary>
    /// <returns></returns>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override IxtaVex.Devices.DeviceCapabilityList WhatCanDeviceDo()
		{
			IxtaVex.Devices.DeviceCapabilityList CapabilityList = base.WhatCanDeviceDo();



			// The network name capability is offered only for an online coordinator whose status
			// has been received; production mode enables it regardless of firmware.
			if (!Offline && ReceivedStatus && DeviceType == DeviceTypeEnum.ZigBeeCoordinator)
			{
        CapabilityList.Add(DeviceCapabilitiesEnum.ReceiverNetworkName, true, SupportsNetworkName || SettingsFile.BaseSettings.ProductionMode, SettingsFile.BaseSettings.GetString("MSG032"));
  
			}

			return CapabilityList;
		}


    /// <summary>
    /// sets the network name of the receiver
    /// </summary>
    /// <param name="NewNetworkName"></param>
    /// <returns></returns>
    public APIResult SetReceiverNetworkName(string NewNetworkName)
    {
      if (MyCoordinator == null)
      {
        return APIResult.ConnectionProblem;
      }

      // This passes the device's current serial number, so only the name changes.
      return MyCoordinator.SetReceiverNetworkNameSerialNumber(this, SerialNumber, NewNetworkName);
    }


		/// <summary>
		/// sets the network receiver name and id(for update profile from DB)
		/// </summary>
		/// <param name="NewComment"></param>
		/// <param name="NewSerialNumber"></param>
		/// <returns></returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public APIResult SetReceiverNetworkNameSerialNumber(String NewComment, uint NewSerialNumber)
		{
			if (MyCoordinator == null)
			{
				return APIResult.ConnectionProblem;
			}

			// Argument order differs from the parameters: serial number is passed before the new
			// name.
			return MyCoordinator.SetReceiverNetworkNameSerialNumber(this, NewSerialNumber, NewComment);
		}

		#endregion

		#region serialization

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
		public DataNetReceiverDevice(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
			try
			{
        // A missing key throws and stops reading the remaining fields; the error is only logged,
        // so later fields keep their initial values and NetworkName may stay empty.
        DataNetNetworkInfo = (DataNetNetworkInformation)info.GetValue("DataNetNetworkInfo", typeof(DataNetNetworkInformation));
        _AllowedLoggerList = (List<uint>)info.GetValue("AllowedLoggerList", typeof(List<uint>));
				NetworkName = (string)info.GetValue("NetworkName", typeof(string));
				
        
      }
			catch (Exception ex)
			{
				IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetAPI.DataNetReceiverDevice DataNetReceiverDevice - " + ex.Message);
			}
		}

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			lock (DataNetReceiverDeviceLock)
			{
				try
				{
					// Base fields are written first, mirroring the deserialization constructor,
					// which calls the base constructor before reading these keys.
					base.GetObjectData(info, ctxt);


          info.AddValue("DataNetNetworkInfo", DataNetNetworkInfo, typeof(DataNetNetworkInformation));
          info.AddValue("AllowedLoggerList", _AllowedLoggerList, typeof(List<uint>));
          info.AddValue("NetworkName", NetworkName, typeof(string));

					



				}
				catch (Exception ex)
				{
					IxtaVex.Devices.GenericDevice.WriteToLog("ERROR DataNetAPI.DataNetReceiverDevice GetObjectData - " + ex.Message);
				}
			}
		}
		#endregion
	}
}
