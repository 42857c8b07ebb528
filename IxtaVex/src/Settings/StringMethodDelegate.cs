/*
 * Parameterless callback that returns a string to its caller.
 */
namespace IxtaVex.Settings
{
    public delegate string StringMethodDelegate();
}
