/*
 * Parameterless void callback with LoadSettingsDelegate's shape, yet a separate type that does not
 * convert to it.
 */
namespace IxtaVex.Settings
{
    public delegate void SaveSettingsDelegate();
}
