/*
 * An ML1 variant of the common display setup form that applies its own layout resources and adds
 * no behaviour.
 */
namespace DorbeRio.Forms.ML1.Setup
{
    public class Display : DorbeRio.Forms.Common.Setup.Display
    {
        public Display() 
        {
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Display));
            this.LEDConfigurationGroup.SuspendLayout();
            this.LCDConfigurationGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // Display
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "Display";
            this.LEDConfigurationGroup.ResumeLayout(false);
            this.LEDConfigurationGroup.PerformLayout();
            this.LCDConfigurationGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
