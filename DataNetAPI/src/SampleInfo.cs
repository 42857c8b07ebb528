using System;
using System.Collections.Generic;
using AuxiliaryLibrary.Tools;

using IxtaVex.Devices;

namespace DataNetAPI
{
  /// <summary>
  /// represents a single sample
  /// 
  /// </summary>
  public struct SampleInfo
  {
    /// <summary>
    /// the time of the sample
    /// </summary>
    public DateTime SampleTime;
    /// <summary>
    /// the value of the sample
    /// </summary>
    public float SampleValue;
   /// <summary> 
   /// Constructor
   /// </summary>
   /// <param name="SampleTime"></param>
   /// <param name="SampleValue"></param>
    public SampleInfo(DateTime SampleTime , float SampleValue)
    {
      this.SampleTime = SampleTime;
      this.SampleValue = SampleValue;
      
    }
    

  }

 
	/// <summary>
	/// Event arguments that hold the data of a device
  /// holds in 6 the data arrays of 1) raw data and each of the data channels
	/// </summary>
	public class DataNetDeviceDataEventArgs : DataNetDeviceEventArgs
	{

    #region Properties

    /// <summary>
    /// all the sensor data
    /// </summary>
    public List<SampleInfo>[] SensorsDataArray = new List<SampleInfo>[6];  // 0 - Raw, 1 - 5 Tones
#endregion




    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="DataNetDeviceInfo"></param>
		public DataNetDeviceDataEventArgs(DataNetDevice DataNetDeviceInfo) : base(DataNetDeviceInfo)
		{
			// Every slot gets an empty list so handlers can add samples without null checks.
			for (int i = 0; i < 6; i++)
			{
				SensorsDataArray[i] = new List<SampleInfo>();
			}
		}
    #endregion

}



}
