/*
 * Declares callback delegate types that take a list view item, nothing, a sender with a control
 * event, or the device control to remove.
 */
using System.Windows.Forms;

namespace DataNetR3.Controls
{
    public delegate void CallbackItemFunction(System.Windows.Forms.ListViewItem Item);
    public delegate void CallbackFunction();
    public delegate void OnTotalSizeChangedDelegate(object sender, ControlEventArgs e);
    public delegate void RemoveControlDelegate(CoolTrakDeviceControl CoolTrakDeviceCtrl);


}
