/*
 * Parameterless callback type for a file action, which returns nothing.
 */
namespace DorbeRio.Forms
{
	#region Delegates

	public delegate void FileActionDelegate();

	#endregion
	}
