/*
 * Parameterless callback that hands a true-or-false result back to its caller.
 */
namespace IxtaVex.Settings
{
    public delegate bool BoolMethodDelegate();
}
