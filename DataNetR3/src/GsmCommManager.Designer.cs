using System.ComponentModel;

namespace DataNetR3 {
  public partial class GsmCommManager {
    private IContainer components = null;
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GsmCommManager));
      this.SuspendLayout();
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "GsmCommManager";
      this.Load += new System.EventHandler(this.GsmCommManager_Load);
      this.ResumeLayout(false);
    }
  }
}
