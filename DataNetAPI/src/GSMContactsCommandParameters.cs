using System.Collections.Generic;
using System.ComponentModel;
using ContactInformation = IxtaVex.ContactInformation;
namespace DataNetAPI
{
    /// <summary>
    /// command parameters object
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class GSMContactsCommandParameters:CommandParameters
    {
        /// <summary>
        /// list of contact information
        /// </summary>
        public List<ContactInformation> ContactInfoList;
    }
}
