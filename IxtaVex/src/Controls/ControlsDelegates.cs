/*
 * Callback signature for removing a contact control, passing its ContactInformation.
 */
using System;

namespace IxtaVex.Controls
{
    public delegate void RemoveContactControlDelegate(ContactInformation ContactInfo);
}
