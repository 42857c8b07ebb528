/*
 * Accepts a command for a device, puts it on the coordinator's command queue and then starts queue
 * processing, reporting whether the command was accepted. The insert must succeed before
 * ProcessCommandQueue is called, so a rejected command never triggers a queue run.
 */
using EPocalipse.IFilter;
using System.Windows.Forms;
using IxtaVex.Communication;
using IxtaVex.Settings;
using System.IO.Ports;
using IxtaVex.Devices;
using IxtaVex;
using IxtaVex.Email;
using IxtaVex.SMS;
using IxtaVex.AlarmMessages;
using SysInfo;
namespace DataNetAPI
{
    public partial class Coordinator
    {
        #region Actions (event accepter)
        /// <summary>
        /// A function that handle the insert to the command queue and process the queue
        /// </summary>
        /// <param name="toSendDevice"></param>
        /// <param name="cmd"></param>
        /// <param name="parameter"></param>
        /// <param name="deviceDataReceiveProcessing"></param>
        /// <returns></returns>
        public bool DeviceSendCommand(DataNetDevice toSendDevice, DeviceCommandEnum cmd, object parameter, DeviceDataReceiveProcessingEnum deviceDataReceiveProcessing)
        {
            if (toSendDevice == null) return false;
            // A false result from the insert stops the method here, and the failure is logged only
            // when debug messages are on and a log form exists.
            bool success = InsertDeviceCommandToQueue(cmd, toSendDevice, parameter, deviceDataReceiveProcessing);
            if (success == false)
            {
                if (SettingsFile.BaseSettings.PrintDEBUGMessages && myLogFileForm != null)
                {
                    myLogFileForm.AddLogText("Coordinator - FAILED COMMAND INSERT");
                }
                return false;
            }

            ProcessCommandQueue();
            return true;
        }
        #endregion
    }
}
