/*
 * Declares part of DataViewForm: a message delegate type, two private properties that both hand
 * back the same InfoMessageEvent delegate, two parameterless callback delegate types and a shared
 * brush.
 */
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using DataNetAPI;
using IxtaVex;
using IxtaVex.Defintions;
using IxtaVex.Devices;
using IxtaVex.Settings;

namespace DataNetR3
{
    /// <summary>
    /// Summary for DataViewForm
    /// </summary>
	public partial class DataViewForm : System.Windows.Forms.Form, IDeserializationCallback, ISerializable
	{
        #region Public Delegates

        /// <summary>
        /// Signature used for the form's log messages: the sender plus an InfoMessageEventArgs.
        /// </summary>
        public delegate void InfoMessageEventHandler(object sender, InfoMessageEventArgs e);

        /// <summary>
        /// Log messages of the view. The view raises it under the names bv and
        /// BackgroundWorkerMessageEventHandler.
        /// </summary>
        private InfoMessageEventHandler bv { get { return InfoMessageEvent; } }
        private InfoMessageEventHandler BackgroundWorkerMessageEventHandler { get { return InfoMessageEvent; } }

        #endregion


        #region Private Delegates

        private delegate void UpdateOnlineDataCallback();
        private delegate void CallbackFunction();
        #endregion


        #region Private Fields

        /// <summary>
        /// Static, so every DataViewForm instance shares this one brush, created once with the
        /// system control colour.
        /// </summary>
        private static SolidBrush myBrush = new SolidBrush(SystemColors.Control);
        #endregion
    }
}
