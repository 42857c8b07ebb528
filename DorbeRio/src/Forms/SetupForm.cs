using IxtaVex;
using IxtaVex.Settings;
using DorbeRio.Devices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorbeRio.Forms
{

	public class SetupForm : Form
	{
		#region

		private FileActionDelegate save;

		private FileActionDelegate load;

		#endregion


		#region Constructor

		public SetupForm()
			: base()
		{
			InitializeComponent();
		}

		#endregion

		#region


		/// <summary>
		/// save is null until SetSetupView has run, so clicking Save before then throws
		/// NullReferenceException.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			save();
		}

		/// <summary>
		/// The setup control is added to the form, its Close button becomes the form's Cancel
		/// button (so Esc closes), and its save and load handlers are bound.
		/// </summary>
		public void SetSetupView(Common.Setup.Container setupControl)
		{
			Controls.Add(setupControl);
			Update();
			CancelButton = setupControl.CloseBtn;

			save = new FileActionDelegate(setupControl.SaveSetupFile);
			load = new FileActionDelegate(setupControl.LoadSetupFile);
		}



		#endregion

		#region Windows Form Designer Generated

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// components is disposed only when disposing is true, not during finalization.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
			this.SuspendLayout();
			// 
			// SetupForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);

		}

		#endregion
	}



}
