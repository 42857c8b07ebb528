/*
 * Declares a delegate type that takes no arguments and returns nothing.
 */
namespace DataNetR3.Dialogs
{
    public delegate void SearchResultFormClosedDelegate();
}
