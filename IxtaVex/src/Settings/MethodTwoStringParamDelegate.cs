/*
 * Callback taking two strings, named one and two, and returning a bool.
 */
namespace IxtaVex.Settings
{
    public delegate bool MethodTwoStringParamDelegate(string one, string two);
}
