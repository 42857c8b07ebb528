/*
 * Hosts a new SearchComponent as a tool strip item, and the attribute offers it only on ToolStrip
 * surfaces in the designer.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DataNetR3.Controls
{
    [ToolStripItemDesignerAvailabilityAttribute(ToolStripItemDesignerAvailability.ToolStrip)]
    public class SearchToolStripControl : ToolStripControlHost
    {
        public SearchToolStripControl() : base(new SearchComponent())
        {
        }
    }
}
