/*
 * Declares OEMInitialization, an internal class with no members.
 */
namespace DataNetR3
{
    class OEMInitialization
    {
    }
}
