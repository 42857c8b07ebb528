/*
 * Callbacks for sending a report, removing an opcode's request timer, and adding a sensor reading
 * or time stamp; the last two return a bool.
 */
namespace DorbeRio.OpCodes
{
	public delegate void SendDelegate(byte[] Report);
	public delegate void RemoveOpCodeRequestTimerDelegate(GenericOpCodeEnum GenericOpCode);
	public delegate bool AddSensorReadingDelegate
		(IxtaVex.Sensors.SensorIndexEnum sensorIndex, float reading, System.DateTime timeStamp);
	public delegate bool AddTimeStampDelegate
		(IxtaVex.Sensors.SensorIndexEnum sensorIndex, IxtaVex.Defintions.AnnotatedTimeStamp annotatedTimeStamp);
}
