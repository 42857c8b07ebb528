/*
 * Declares the callback type that hands a ContactInformation to a removal handler.
 */
using IxtaVex;

namespace DataNetAPI.Controls
{
    public delegate void RemoveContactControlDelegate(ContactInformation ContactInfo);
}
