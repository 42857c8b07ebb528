/*
 * Another parameterless void callback; delegates with matching signatures still need explicit
 * wrapping to convert.
 */
namespace IxtaVex.Settings
{
    public delegate void ScanFor0xEA60Delegate();
}
