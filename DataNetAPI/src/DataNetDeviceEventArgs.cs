using System;
using System.ComponentModel;

namespace DataNetAPI
{
    /// <summary>
    /// Datanet device event arguments class
    /// </summary>
    public class DataNetDeviceEventArgs : EventArgs
    {
        /// <summary>
        /// information object
        /// </summary>
        public DataNetDevice DataNetDeviceInfo;
        /// <summary>
        /// Datanet device event arguments constructor
        /// </summary>
        /// <param name="DataNetDeviceInfo">Information object</param>
        public DataNetDeviceEventArgs(DataNetDevice DataNetDeviceInfo)
        {
            // The device reference is stored as given, without a null check.
            this.DataNetDeviceInfo = DataNetDeviceInfo;
        }        
    }

    /// <summary>
    /// Datanet device message event arguments class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class DataNetDeviceMessageEventArgs : DataNetDeviceEventArgs
    {
        /// <summary>
        /// OpCode
        /// </summary>
        public OpCodeEnum CommandOpCode;
        /// <summary>
        /// Datanet device event arguments constructor
        /// </summary>
        /// <param name="DataNetDeviceInfo">Information object</param>
        /// <param name="CommandOpCode">OpCode</param>
        public DataNetDeviceMessageEventArgs(DataNetDevice DataNetDeviceInfo, OpCodeEnum CommandOpCode)
            : base(DataNetDeviceInfo)
        {
            // The opcode is carried next to the device so a handler can tell which command the
            // event concerns.
            this.CommandOpCode = CommandOpCode;
        }
    }
}
