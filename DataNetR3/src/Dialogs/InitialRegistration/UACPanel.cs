using System;

using AuxiliaryLibrary.Security;

namespace DataNetR3.Dialogs.InitialRegistration
{
    ///<summary>
    /// User-account page for Initial Registration Wizard: tells who will own this installation. With
    /// user account control on, the first user who runs the program is registered, and after that only
    /// that user or an elevated process may run it.
    ///</summary>
    public partial class UACPanel : WizardPanelControl
    {
        ///<summary>Constructor</summary>
        ///<param name="FinishInvoker">Delegate to invoke on completion.</param>
        public UACPanel(FinishDelegate FinishInvoker) : base(FinishInvoker)
        {
            InitializeComponent();
            // Built hidden; the wizard shows it when the previous panel moves on.
            Hide();

            UserLabel.Text = Environment.UserDomainName + "\\" + Environment.UserName;
            // Without user account control any user may run the program, so the explanation
            // of the registered user does not apply.
            ExplanationLabel.Visible = UserLabel.Visible = Privileges.UACActivated;
            NoUACLabel.Visible = !Privileges.UACActivated;
        }

        /// <summary>
        /// The page only informs; the user is registered by the main window's start-up checks.
        /// </summary>
        protected override bool DoWork()
        {
            return true;
        }
    }
}
