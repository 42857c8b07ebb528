/*
 * Device-family variant of the shared Boomerang setup page; it only sets the contact address
 * budget to 122 characters.
 */
using System;

namespace DorbeRio.Forms.ML2.Setup
{
    using DorbeRio.Forms.Common.Setup;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    public class Boomerang:DorbeRio.Forms.Common.Setup.Boomerang
    {
        protected override UInt16 BankSize
        {
            get
            {
                return 122;
            }
        }

        public Boomerang()
            : base()
        {
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Boomerang));
            this.SettingsGroup.SuspendLayout();
            this.ContactsGroup.SuspendLayout();
            this.SettingsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // AddButton
            // 
            AddButton.FlatAppearance.BorderSize = 0;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "Boomerang";
            this.SettingsGroup.ResumeLayout(false);
            this.SettingsGroup.PerformLayout();
            this.ContactsGroup.ResumeLayout(false);
            this.ContactsGroup.PerformLayout();
            this.SettingsPanel.ResumeLayout(false);
            this.SettingsPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
