/*
 * Callback type that passes a single boolean when a value changes.
 */
namespace UptodataHeaderSpace
{
    public delegate void ValueChanged(bool Value);
}
