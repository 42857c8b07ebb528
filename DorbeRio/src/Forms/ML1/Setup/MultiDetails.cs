/*
 * Checks the device grid of the ML1 multi-device setup form by overriding the base checks for
 * serial numbers and comments. Each override walks the grid rows and passes the cell text and the
 * bottom-right corner of the cell's content to a per-value check. That check shows a two-second
 * tooltip at that point and returns false on the first failure.
 */
using System;
using System.Windows.Forms;

using IxtaVex.Settings;
using DorbeRio.Devices;

namespace DorbeRio.Forms.ML1.Setup
{
    public class MultiDetails : DorbeRio.Forms.Common.Setup.MultiDetails
    {
        public MultiDetails() 
        {
        }
        
        protected override bool ValidateSN()
        {
            // Stops at the first failing row, so at most one tooltip appears per pass.
            foreach (DataGridViewRow Row in DeviceGridView.Rows)
            {
                DataGridViewCell Cell = Row.Cells["SerialNumber"];
                if (!ValidateSN(Cell.Value.ToString(), Cell.ContentBounds.Right, Cell.ContentBounds.Bottom))
                {
                    return false;
                }
            }
            return true;
        }
        
        protected bool ValidateSN(String SN, int x, int y)
        {
            // Serial checks apply only in production or support mode. In any other mode every
            // serial is accepted.
            if (!DorbeRio.Settings.SettingsFile.BaseSettings.ProductionMode && !DorbeRio.Settings.SettingsFile.BaseSettings.SupportMode)
                return true;
            
            Boolean IsConvertable = false;
            // The parse only tests whether the serial is a plain unsigned number. The parsed value
            // is discarded, and a parse exception just leaves the flag false.
            try
            {
                Convert.ToUInt32(SN);
                IsConvertable = true;
            }
            catch (Exception)
            {
                // Ignored
            }
               
            // A serial fails only when it is both longer than the limit and numeric, so an
            // over-long serial containing letters still passes.
            if (SN.Length > MicroLogDevice.SNLength)
                if (IsConvertable)
                {
                    SetupView.Show(this);
                    ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1345") + MicroLogDevice.SNLength, DeviceGridView, x, y, 2000);
                    return false;
                }

            return true;
        }
        
        protected override bool ValidateComment()
        {
            foreach (DataGridViewRow Row in DeviceGridView.Rows)
            {
                // The comment column is found by a localized string rather than by a fixed column
                // name.
                DataGridViewCell Cell = Row.Cells[SettingsFile.BaseSettings.GetString("MSG124")];
                if (!ValidateComment(Cell.Value.ToString(), Cell.ContentBounds.Right, Cell.ContentBounds.Bottom))
                {
                    return false;
                }
            }
            return true;
        }

        protected bool ValidateComment(String Comment, int x, int y)
        {
            // Unlike the serial check, the comment length limit is enforced in every mode.
            if (Comment.Length > MicroLiteIDevice.CommentLength)
            {
                SetupView.Show(this);
                ToolTipInfo.Show(SettingsFile.BaseSettings.GetString("MSG1346") + MicroLiteIDevice.CommentLength, DeviceGridView, x, y, 2000);
                return false;
            }
            return true;
        }

        private void InitializeComponent()
        {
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
