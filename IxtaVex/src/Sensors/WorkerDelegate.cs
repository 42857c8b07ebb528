/*
 * Callback taking one untyped object argument and returning nothing, hidden from designer and
 * editor member lists.
 */
using IxtaVex.Devices;

namespace IxtaVex.Sensors
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public delegate void WorkerDelegate(object Paramteres);
}
