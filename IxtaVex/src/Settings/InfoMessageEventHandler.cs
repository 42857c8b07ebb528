/*
 * Event handler signature taking the sender object and an InfoMessageEventArgs instance, returning
 * nothing.
 */
namespace IxtaVex.Settings
{
    public delegate void InfoMessageEventHandler(object sender, InfoMessageEventArgs e);
}
