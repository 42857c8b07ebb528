/*
 * Shows a grid with one row per device supplied through the GetDevice event, holding its serial
 * number, comment and UID. InitializeMultiDetailsPage fills the rows from Devices. Each cell edit
 * is checked in DeviceGridView_CellValidating through overridable validators. PopulateMultiDetails
 * matches the rows back to devices by UID and passes each device its serial number and comment.
 * Devices stays empty until a GetDeviceDelegate is subscribed, so the grid has no rows before
 * that. ValidateContent combines the parameterless validators, which accept everything unless
 * overridden.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DorbeRio.Devices;
using DorbeRio.Communication;
using IxtaVex.OpCodes;
using DorbeRio.Settings;

namespace DorbeRio.Forms.Common.Setup {

    /// <summary>
    /// Subclasses tighten the checks by overriding the four Validate methods; the versions here
    /// accept every value and leave errMsg empty.
    /// </summary>
    public class MultiDetails : GenericSetupPage, ISetupControl {
        public event GetDeviceDelegate GetDevice;
        protected DataGridView DeviceGridView;
        private DataGridViewTextBoxColumn SerialNumberColumn;
        private DataGridViewTextBoxColumn CommentColumn;
        private DataGridViewImageColumn UID;

        /// <summary>
        /// Built anew on every read, so each access calls all subscribers again; the page reads it
        /// once to fill the grid and once more to write values back.
        /// </summary>
        public MicroXDevice[] Devices {
            get {
                List<MicroXDevice> Devices = new List<MicroXDevice>();

                // Each subscriber is invoked separately, so the array holds one entry per
                // subscription, in subscription order. With no subscribers it is empty, and a
                // subscriber returning null leaves a null entry.
                if (GetDevice != null)
                    foreach (GetDeviceDelegate getXDevice in GetDevice.GetInvocationList())
                        Devices.Add(getXDevice() as MicroXDevice);
                return Devices.ToArray();
            }
        }

        protected System.ComponentModel.IContainer components;

        protected void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiDetails));
            this.DeviceGridView = new System.Windows.Forms.DataGridView();
            this.SerialNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UID = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolTipInfo
            // 
            this.ToolTipInfo.AutoPopDelay = 3000;
            this.ToolTipInfo.InitialDelay = 500;
            this.ToolTipInfo.ReshowDelay = 100;
            this.ToolTipInfo.ToolTipTitle = "Attention";
            // 
            // DeviceGridView
            // 
            this.DeviceGridView.AllowUserToAddRows = false;
            this.DeviceGridView.AllowUserToDeleteRows = false;
            this.DeviceGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.DeviceGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.DeviceGridView.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DeviceGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DeviceGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DeviceGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SerialNumberColumn,
            this.CommentColumn,
            this.UID});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DeviceGridView.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.DeviceGridView, "DeviceGridView");
            this.DeviceGridView.Name = "DeviceGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DeviceGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DeviceGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.DeviceGridView_CellValidating);
            // 
            // SerialNumberColumn
            // 
            this.SerialNumberColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.SerialNumberColumn, "SerialNumberColumn");
            this.SerialNumberColumn.Name = "SerialNumberColumn";
            this.SerialNumberColumn.ReadOnly = true;
            // 
            // CommentColumn
            // 
            this.CommentColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.CommentColumn, "CommentColumn");
            this.CommentColumn.Name = "CommentColumn";
            // 
            // UID
            // 
            this.UID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.UID, "UID");
            this.UID.Name = "UID";
            // 
            // MultiDetails
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.DeviceGridView);
            this.Name = "MultiDetails";
            ((System.ComponentModel.ISupportInitialize)(this.DeviceGridView)).EndInit();
            this.ResumeLayout(false);

        }

        public MultiDetails() {
            InitializeComponent();

            // Later lookups and the Comment check in CellValidating go by these names. The UID
            // column keeps its designer name.
            DeviceGridView.Columns[0].Name = "SerialNumber";
            DeviceGridView.Columns[1].Name = "Comment";

            // The serial number can be edited only in production or support mode.
            DeviceGridView.Columns["SerialNumber"].ReadOnly = !SettingsFile.BaseSettings.ProductionMode && !SettingsFile.BaseSettings.SupportMode;
            this.Text = IxtaVex.Settings.SettingsFile.BaseSettings.GetString("MSG122");
        }

        public void InitializeMultiDetailsPage() {
            // The grid is rebuilt from scratch, so edits not yet written back are lost.
            DeviceGridView.Rows.Clear();
            // Rows follow the order of Devices, and the UID value is what PopulateMultiDetails
            // later uses to find each device's row.
            foreach (MicroXDevice xDevice in Devices)
                DeviceGridView.Rows.Add(xDevice.SerialNumber.ToString(), xDevice.Comment, xDevice.UID);
        }

        /// <summary>
        /// Only the exact GetDeviceDelegate type is accepted; any other delegate type throws.
        /// </summary>
        public new void Subscribe(System.Delegate Method) {
            // The method is wrapped through Invoke, so a combined delegate passed in becomes one
            // subscription, and Devices then gets one entry from it: the result of its last
            // target.
            if (Method.GetType() == typeof(GetDeviceDelegate))
                this.GetDevice += ((GetDeviceDelegate)Method).Invoke;
            else
                throw new Exception("Method " + Method.GetType().ToString() + " not found");
        }

        /// <summary>
        /// Carries one row's text values from the grid to the matching device.
        /// </summary>
        private class DeviceGridInfo {
            public string Comment;
            public string SerialNumber;

            public DeviceGridInfo(string Comment, string SerialNumber) {
                this.Comment = Comment;
                this.SerialNumber = SerialNumber;
            }
        }

        public void PopulateMultiDetails() {
            Dictionary<string, DeviceGridInfo> Info = new Dictionary<string, DeviceGridInfo>();
            // SerialNumberColumn and CommentColumn are the same objects renamed in the
            // constructor, so their Name gives "SerialNumber" and "Comment".
            foreach (DataGridViewRow row in DeviceGridView.Rows) {
                // Rows are keyed by UID, so two rows with the same UID make Add throw.
                Info.Add(row.Cells[UID.Name].Value.ToString(),
                    new DeviceGridInfo(row.Cells[CommentColumn.Name].Value.ToString(),
                        row.Cells[SerialNumberColumn.Name].Value.ToString()));
            }

            foreach (MicroXDevice xDevice in Devices)
            {
                DeviceGridInfo info;
                // A device with no row for its UID is skipped; for example, rows for UIDs A and B
                // with devices A and C update only A.
                Info.TryGetValue(xDevice.UID, out info);
                if (info != null)
                    xDevice.PopulateSetupDetails(info.SerialNumber,
                        info.Comment);
            }
        }

        public bool ValidateContent() {
            // The parameterless checks pass by default; per-cell checks run while editing.
            return ValidateComment() && ValidateSN();
        }

        protected virtual bool ValidateSN() {
            return true;
        }

        protected virtual bool ValidateComment() {
            return true;
        }

        /// <summary>
        /// Whatever errMsg holds when this returns false is shown as the row's error text.
        /// </summary>
        protected virtual bool ValidateSN(string sn, out string errMsg) {
            errMsg = string.Empty;
            return true;
        }

        protected virtual bool ValidateComment(string comment, out string errMsg) {
            errMsg = string.Empty;
            return true;
        }

        private void DeviceGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            bool valid = false;
            string errMsg;
            // Every column other than Comment, UID included, goes through the serial number check.
            if (DeviceGridView.Columns[e.ColumnIndex].Name == "Comment") {
                valid = ValidateComment(e.FormattedValue.ToString(), out errMsg);
            } else {
                valid = ValidateSN(e.FormattedValue.ToString(), out errMsg);
            }

            if (!valid) {
                // Cancelling keeps the user in the cell until the value passes.
                e.Cancel = true;
                DeviceGridView.Rows[e.RowIndex].ErrorText = errMsg;
            } else {
                // A valid value clears any error left on the same row by an earlier failed check.
                DeviceGridView.Rows[e.RowIndex].ErrorText = string.Empty;
            }
        }
    }
}
