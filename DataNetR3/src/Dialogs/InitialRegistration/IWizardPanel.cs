/*
 * Wizard panels link to back and next panels, receive navigation notices and show themselves;
 * FinishDelegate takes and returns nothing.
 */
using System.Windows.Forms;

namespace DataNetR3.Dialogs.InitialRegistration
{
    public delegate void FinishDelegate();

    public interface IWizardPanel
    {
        IWizardPanel BackWizardPanel { get; }
        IWizardPanel NextWizardPanel { get; }
        void Nexted();
        void Backed();
        void Skipped();
        void Show();
    }
}
