/*
 * Holds the idle, success and fail texts for set and reset calibration requests. The static
 * constructor reads all six from the base settings by key once, before the first use of either
 * field, so the messages reflect the settings loaded at that moment and are not reloaded later.
 */
using System.Text;

namespace DorbeRio.Messages
{
    using IxtaVex.Forms;
    using IxtaVex.Settings;

    /// <summary>
    /// A static class containing string messages used for calibration.
    /// </summary>
    public class Calibration
    {
        public static readonly ProcessingRequestMessages SetMsgs = new ProcessingRequestMessages();
        public static readonly ProcessingRequestMessages ResetMsgs = new ProcessingRequestMessages();

        static Calibration()
        {
            SetMsgs.Idle = SettingsFile.BaseSettings.GetString("MSG1931");
            SetMsgs.Success = SettingsFile.BaseSettings.GetString("MSG1932");
            SetMsgs.Fail = SettingsFile.BaseSettings.GetString("MSG1935");
            ResetMsgs.Idle = SettingsFile.BaseSettings.GetString("MSG1933");
            ResetMsgs.Success = SettingsFile.BaseSettings.GetString("MSG1934");
            ResetMsgs.Fail = SettingsFile.BaseSettings.GetString("MSG1936");
        }
    }
}
