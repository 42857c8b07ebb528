// Stands in for DockControls.TextBoxVerifier, an outside control that is not in the repo. Its only
// caller (Registration.UserDetails) declares a field of this type and calls none of its members.
using System.Windows.Forms;

namespace DockControls
{
    public class TextBoxVerifier : TextBox
    {
    }
}
