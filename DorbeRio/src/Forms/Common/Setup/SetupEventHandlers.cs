/*
 * Declares the callbacks passed between setup forms. They cover sensor selection and unit changes,
 * refreshing check boxes, the temperature unit, details and logging time, showing the sensor tab,
 * enabling setup, counting active sensors and fetching the device.
 */
namespace DorbeRio.Forms.Common.Setup
{
	using System.Windows.Forms;
	using IxtaVex.Devices;
	using IxtaVex.Sensors;

	#region Delegates

	public delegate void RegisterForUnitChangeDelegate(SensorControl SensorCtrl);
	public delegate void UpdateSensorCheckBoxDelegate();
	public delegate void UpdateTemperatureUnitDelegate(bool Fahrenheit);
	public delegate void ShowSensorTabDelegate();
	public delegate void PopulateDetailsDelegate(string SerialNumber, string Comment);
	public delegate void UpdateLoggingTimeDelegate();
	public delegate void OnSensorSelectedDelegate(SensorControl Sensor);
	/// <summary>
	/// Returns a count, unlike most delegates here, which return nothing.
	/// </summary>
	public delegate int GetNumberOfActiveSensorsDelegate();
	public delegate void SetMultiSetupPagesDelegate(GenericSetupPage[] SetupPages);
	public delegate void EnableSetupDelegate(bool Enable);
	public delegate GenericDevice GetDeviceDelegate();

	#endregion
	}
