/*
 * Keeps one shared store of alarm records, grouped per device address, in an encrypted file in the
 * all-users settings folder. LoadAlarmDB replaces the shared instance from that file. If reading
 * fails, it falls back to the older DataNet alarm file and converts it. SaveAlarmDB writes the
 * shared instance back. Serialization uses the custom constructor and GetObjectData with two
 * matching keys.
 */
using System;
using System.Runtime.Serialization;

using IxtaVex.Devices;

namespace DataNetR3
{
	[Serializable]
	public class AlarmDB : ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// SaveAlarmDB writes this instance, and LoadAlarmDB replaces it, so references taken
		/// before a load keep pointing at the old object.
		/// </summary>
		public static AlarmDB DataNetAlarmDB = new AlarmDB();
		public static readonly string AlarmDBFileName = IxtaVex.Settings.SettingsFile.AllUsersPath + @"\AlarmDB.dna";
		private static AuxiliaryLibrary.Tools.IO FileIO = new AuxiliaryLibrary.Tools.IO(AlarmDBFileName);

		public SList<IxtaVex.DeviceAlarmInformation> DeviceAlarmInfoArray = new SList<IxtaVex.DeviceAlarmInformation>();
		public DateTime LastCleanTime = DateTime.Now;

		public AlarmDB() { }

		public static void SaveAlarmDB()
		{
			try
			{
				if (FileIO.Valid)
				{
					FileIO.EncryptAndSerialize<AlarmDB>(DataNetAlarmDB);
				}
			}
			catch (Exception) { }
		}

		public static void LoadAlarmDB()
		{
			// The reset comes first, so if decryption throws and no older file loads, the store is
			// empty rather than the previous contents.
			DataNetAlarmDB = new AlarmDB();

			try { DataNetAlarmDB = FileIO.DecryptAndDeserialize<AlarmDB>(); }
			catch (Exception)
			{
				//Check if there is an old AlarmDB.
				if (DataNet.AlarmDB.LoadAlarmDB(new System.IO.FileInfo(AlarmDBFileName)))
				{
					ConvertFrom(DataNet.AlarmDB.DataNetAlarmDB);
				}
			}
		}

		public bool AddNewAlarm(UInt64 DeviceAddress, IxtaVex.AlarmInformation NewAlarmInfo)
		{
			IxtaVex.DeviceAlarmInformation tmpDeviceAlarmInfo = DeviceAlarmInfoArray.Find(delegate(IxtaVex.DeviceAlarmInformation tmpDeviceAlarmInfo2)
			{
				return (tmpDeviceAlarmInfo2.DeviceAddress == DeviceAddress);
			});
			if (tmpDeviceAlarmInfo == null)
			{
				tmpDeviceAlarmInfo = new IxtaVex.DeviceAlarmInformation(DeviceAddress);
				DeviceAlarmInfoArray.Add(tmpDeviceAlarmInfo);
			}
			// An unknown address already has its entry added by this point, even when this call
			// returns false.
			return tmpDeviceAlarmInfo.AddNewAlarm(NewAlarmInfo);
		}

		public IxtaVex.DeviceAlarmInformation GetDeviceAlarmInfo(UInt64 DeviceAddress)
		{
			IxtaVex.DeviceAlarmInformation tmpDeviceAlarmInfo = DeviceAlarmInfoArray.Find(delegate(IxtaVex.DeviceAlarmInformation tmpDeviceAlarmInfo2){
				return (tmpDeviceAlarmInfo2.DeviceAddress == DeviceAddress);
			});
			// Querying an unknown address also creates and stores an empty entry, so lookups grow
			// the list.
			if (tmpDeviceAlarmInfo == null)
			{
				tmpDeviceAlarmInfo = new IxtaVex.DeviceAlarmInformation(DeviceAddress);
				DeviceAlarmInfoArray.Add(tmpDeviceAlarmInfo);
			}
			return tmpDeviceAlarmInfo;
		}

		#region ISerializable Members
		public AlarmDB(SerializationInfo info, StreamingContext ctxt)
		{
			try
			{
				// If either read throws, the error is logged and the fields that failed keep their
				// initializer values: the current time and an empty list.
				LastCleanTime = (DateTime)(info.GetValue("LastCleanTime", typeof(DateTime)));

				this.DeviceAlarmInfoArray = (SList<IxtaVex.DeviceAlarmInformation>)(info.GetValue("DeviceAlarmInfoArray", typeof(SList<IxtaVex.DeviceAlarmInformation>)));
			}
            catch (Exception e)
            {
                IxtaVex.Devices.GenericDevice.WriteToLog("ERROR AlarmDB AlarmDB - " + e.Message);
            }
		}

		public void OnDeserialization(object sender)
		{
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			try
			{
				info.AddValue("LastCleanTime", LastCleanTime, typeof(DateTime));

				info.AddValue("DeviceAlarmInfoArray", (DeviceAlarmInfoArray), typeof(SList<IxtaVex.DeviceAlarmInformation>));
			}
            catch (Exception e)
            {
                IxtaVex.Devices.GenericDevice.WriteToLog("ERROR AlarmDB GetObjectData - " + e.Message);
            }
		}
		#endregion

		private static void ConvertFrom(Object Source)
		{
            IxtaVex.Conversion tmpConvertTool = new IxtaVex.Conversion();
            DataNetAlarmDB = tmpConvertTool.From<AlarmDB>(Source);
		}
	}
}
