/*
 * Callback taking a GenericDevice, an Autosetup.StatusEnum value and an increaseCounter flag,
 * returning nothing.
 */
namespace IxtaVex.Settings
{
    public delegate void ReportAutosetupProgressDelegate(IxtaVex.Devices.GenericDevice deviceInfo, Autosetup.StatusEnum status, bool increaseCounter);
}
