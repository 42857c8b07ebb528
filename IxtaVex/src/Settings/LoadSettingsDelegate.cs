/*
 * Parameterless void callback; any method taking nothing and returning nothing can be bound.
 */
namespace IxtaVex.Settings
{
    public delegate void LoadSettingsDelegate();
}
