/*
 * Base page for a wizard whose panels are chained through BackWizardPanel and NextWizardPanel.
 * Moving to another page shows the neighbouring panel and hides this one. A panel with no next
 * link is the finish line, and there Skipped calls FinishInvoker instead.
 */
using System;
using System.Windows.Forms;

namespace DataNetR3.Dialogs.InitialRegistration
{
    public partial class WizardPanelControl : UserControl, IWizardPanel
    {
        protected IWizardPanel _BackWizardPanel;
        protected IWizardPanel _NextWizardPanel;
        protected readonly FinishDelegate FinishInvoker;
        protected bool _NextEnabled;

        public bool BackEnabled 
        {
            get { return BackWizardPanel != null; }
        }

        public virtual bool ExitEnabled
        {
            get { return true; }
        }

        public virtual bool Valid 
        {
            get { return true; }
        }

        /// <summary>
        /// Back and Next availability depend only on whether the links are set, so the links must
        /// be assigned before the wizard reads these properties.
        /// </summary>
        public bool NextEnabled 
        {
            get { return NextWizardPanel != null; }
        }

        public bool FinishLine 
        {
            get { return !NextEnabled; }
        }

        ///<summary>This constructor is private to prevent its use by the designer.</summary>
        private WizardPanelControl()
        {
        }

        ///<summary>Constructor</summary>
        ///<param name="FinishInvoker">Delegate to invoke on completion.</param>
        public WizardPanelControl(FinishDelegate FinishInvoker)
        {
            InitializeComponent();
            this.FinishInvoker = FinishInvoker;
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Subclasses must override this method, because the base version throws. Returning false
        /// keeps the wizard on the current page.
        /// </summary>
        protected virtual bool DoWork()
        {
            throw new InvalidOperationException();
        }

        public IWizardPanel BackWizardPanel
        {
            get { return _BackWizardPanel; }
            set { _BackWizardPanel = value; }
        }

        void IWizardPanel.Show()
        {
            Show();
        }

        public IWizardPanel NextWizardPanel
        {
            get { return _NextWizardPanel; }
            set { _NextWizardPanel = value; }
        }
        

        /// <summary>
        /// The page moves on only if its work succeeds.
        /// </summary>
        public void Nexted()
        {
            if (DoWork())
            {
                Skipped();
            }
        }

        /// <summary>
        /// Assumes BackWizardPanel is set; check BackEnabled before calling.
        /// </summary>
        public void Backed()
        {
            BackWizardPanel.Show();
            Hide();
        }

        /// <summary>
        /// Moves on without running DoWork. Nexted also ends here once DoWork succeeds.
        /// </summary>
        public void Skipped()
        {
            if (FinishLine)
            {
                FinishInvoker();
            }
            else
            {
                NextWizardPanel.Show();
                Hide();
            }
        }
    }
}
