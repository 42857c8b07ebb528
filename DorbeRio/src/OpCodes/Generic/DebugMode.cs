/*
 * Base for the debug mode opcodes: holds an Off/On state, and Toggle derives the opposite of the
 * state last read by the device's GetDebugMode opcode.
 */
namespace DorbeRio.OpCodes.Generic
{
    [System.Serializable()]
    public abstract class DebugMode : OpCode
    {
        public enum StateEnum
        {
            Off,
            On
        }

        public StateEnum State { get; set; }

        public DebugMode(DorbeRio.Devices.MicroXDevice deviceInfo, DorbeRio.Settings.ProtocolTypeEnum protocolTypeEnum)
            : base(deviceInfo, protocolTypeEnum)
        {

        }

        /// <summary>
        /// Toggles the value of State
        /// </summary>
        public void Toggle()
        {
            // Reads the GetDebugMode opcode's State, not this object's, so a device reported On
            // yields Off here.
            State = (deviceInfo.OpCodes.GetDebugMode.State == StateEnum.On) ? StateEnum.Off : StateEnum.On;
        }
    }
}
