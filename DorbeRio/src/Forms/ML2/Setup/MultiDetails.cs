/*
 * Checks serial numbers and comments for ML2 setup details. The parameterless checks always pass,
 * while the string overloads return a verdict plus an errMsg text: serials must parse as UInt32
 * and fit the device length, and comments must fit the device length.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorbeRio.Forms.ML2.Setup {
	public class MultiDetails : Common.Setup.MultiDetails {
		public MultiDetails()
		{
		}
		protected override bool  ValidateSN()
		{
			 return true;
		}
		protected override bool  ValidateSN(string SN, out string errMsg)
		{
			 // Outside both production and support mode, every serial passes without parsing or
			 // length checks.
			 if (!Settings.SettingsFile.BaseSettings.ProductionMode && !Settings.SettingsFile.BaseSettings.SupportMode) {
				errMsg = "PRODUCTION MODE";
				return true;
			}
			try {
				// The parsed value is discarded; e.g. "12A4" or anything above 4294967295 throws
				// and is rejected.
				Convert.ToUInt32(SN);
			} catch {
				errMsg = "Serial number must consist of digits alone";
				return false;
			}

			if (SN.Length > DorbeRio.Devices.MicroLogDevice.SNLength) {
				SetupView.Show(this);
				errMsg = "Serial Number exceeds the maximum length of "+DorbeRio.Devices.MicroLogDevice.SNLength;
				return false;
			}

			errMsg = "OK";
			return true;
		}
		protected override bool  ValidateComment()
		{
			 return true;
		}
		protected override bool  ValidateComment(string Comment, out string errMsg)
		{
			if (Comment.Length > DorbeRio.Devices.MicroLogDevice.CommentLength) {
				SetupView.Show(this);
				errMsg = "Comment exceeds the maximum length of "+DorbeRio.Devices.MicroLogDevice.CommentLength;
				return false;
			}
			errMsg = "OK";
			return true;
		}
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiDetails));
            this.SuspendLayout();
            // 
            // MultiDetails
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "MultiDetails";
            this.ResumeLayout(false);

        }
		
	}
}
