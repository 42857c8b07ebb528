/*
 * Contract for setup controls that report whether their content is valid.
 */
namespace DorbeRio.Forms
{
	internal interface ISetupControl
		{
		bool ValidateContent();
		}
}
