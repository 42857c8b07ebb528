/*
 * Contract exposing a read-only firmware validity flag and an array of device names.
 */
namespace IxtaVex.Settings
{
    public interface ISettings
    {
        bool FirmwareValid
        {
            get;
        }
        string[] GetDeviceNameList();
    }
}
