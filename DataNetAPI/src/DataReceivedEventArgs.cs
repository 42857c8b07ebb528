/*
 * Carries received bytes as event data, storing the caller's array reference directly, so later
 * changes to that array show here.
 */
using System;

namespace DataNetAPI
{
    /// <summary>
    /// These attributes hide the class from designer property grids and IntelliSense.
    /// </summary>
    [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DataReceivedEventArgs : EventArgs
    {
        #region Variables
        public byte[] DataReceived;
        #endregion

        #region Constructor
        public DataReceivedEventArgs(byte[] DataReceived)
        {
            this.DataReceived = DataReceived;
        }
        #endregion
    }
}
