using System;

namespace DataNetR3.Dialogs.InitialRegistration
{
    ///<summary>Welcome page for Initial Registration Wizard.</summary>
    public partial class WelcomePanel : WizardPanelControl
    {
        ///<summary>Constructor</summary>
        ///<param name="FinishInvoker">Delegate to invoke on completion.</param>
        public WelcomePanel(FinishDelegate FinishInvoker) : base(FinishInvoker)
        {
            InitializeComponent();
            // Built hidden; the wizard shows the panel it links in.
            Hide();
        }

        /// <summary>
        /// The welcome page only informs, so nexting always moves on.
        /// </summary>
        protected override bool DoWork()
        {
            return true;
        }
    }
}
