/*
 * Lets the user edit the start, bin width and end values of each sensor's histogram in a grid, and
 * writes accepted values back into the SensorHistogramInformation objects passed in. The
 * constructor gives each eligible sensor a grid row and records that row in its RowIndex. The edit
 * handler and the OK handler later use RowIndex to match rows back to list items. Each finished
 * cell edit is checked against the sensor's limits and the other two cells, then rewritten in the
 * sensor's format. On OK the three cells of every matched row are parsed into the objects, unless
 * no edit was made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataNetR3
{
    public class ReportHistogramParametersForm : Form
    {
        /// <summary>
        /// Pre-adds one row per list item and drops the last row for each Profiler, MathChannel or
        /// VirtualSensor item, so included sensors fill rows 0..n-1 in list order. For example, a
        /// list of A, Profiler, B adds three rows, gives A row 0, removes one row, and gives B row
        /// 1. The Profiler item gets RowIndex -1 and never matches a row.
        /// </summary>
        public ReportHistogramParametersForm(List<IxtaVex.Report.SensorHistogramInformation> SensorHistogramInfoList)
        {
            InitializeComponent();

            Icon = SettingsFile.BaseSettings.GetIcon();

            this.SensorHistogramInfoList = SensorHistogramInfoList;

            SensorHistogramDataGridView.Rows.Add(SensorHistogramInfoList.Count);
            int RowIndex = 0;
            foreach (IxtaVex.Report.SensorHistogramInformation SensorHistogramInfo in SensorHistogramInfoList)
            {
                if (SensorHistogramInfo.SensorType != IxtaVex.Sensors.SensorTypeEnum.Profiler &&
                    SensorHistogramInfo.SensorType != IxtaVex.Sensors.SensorTypeEnum.MathChannel &&
                    SensorHistogramInfo.SensorType != IxtaVex.Sensors.SensorTypeEnum.VirtualSensor)
                {
                    SensorHistogramInfo.RowIndex = RowIndex;

                    // A DefinedSensorIndex of 0 means the sensor is looked up among the system
                    // sensors by type. Any other value is matched against the Index of the defined
                    // sensors in the settings.
                    if (SensorHistogramInfo.DefinedSensorIndex == 0)
                        SensorHistogramInfo.SensorInfo = IxtaVex.Sensors.SensorInformation.SystemSensorInfoList.Find(delegate(IxtaVex.Sensors.SystemSensorInformation tmpSystemSensorInfo)
                        {
                            return tmpSystemSensorInfo.SensorType == SensorHistogramInfo.SensorType;
                        });
                    else
                        SensorHistogramInfo.SensorInfo = SettingsFile.BaseSettings.DefinedSensorList.Find(delegate(IxtaVex.Sensors.SystemSensorInformation tmpSystemSensorInfo)
                        {
                            return tmpSystemSensorInfo.Index == SensorHistogramInfo.DefinedSensorIndex;
                        });


                    if (SensorHistogramInfo.SensorInfo != null)
                        SensorHistogramDataGridView.Rows[RowIndex].Cells[0].Value = SensorHistogramInfo.SensorInfo.SensorName;

                    // When no sensor is found, the name cell stays empty and the values are
                    // written with an empty format string.
                    string FormatString = SensorHistogramInfo.SensorInfo != null ? SensorHistogramInfo.SensorInfo.FormatString : "";
                    SensorHistogramDataGridView.Rows[RowIndex].Cells[1].Value = SensorHistogramInfo.StartValue.ToString(FormatString);
                    SensorHistogramDataGridView.Rows[RowIndex].Cells[2].Value = SensorHistogramInfo.BinWidth.ToString(FormatString);
                    SensorHistogramDataGridView.Rows[RowIndex].Cells[3].Value = SensorHistogramInfo.EndValue.ToString(FormatString);

                    RowIndex++;
                }
                else
                {
                    SensorHistogramDataGridView.Rows.RemoveAt(SensorHistogramDataGridView.Rows.Count-1);
                    SensorHistogramInfo.RowIndex = -1;
                }
            }
        }


        /// <summary>
        /// Returns float.MinValue as a marker meaning no usable number. An empty string returns it
        /// silently, and unparseable text returns it after showing a message. Callers replace that
        /// marker with a default.
        /// </summary>
        private float GetFloatValue(string ValueStr)
        {
            float Value = float.MinValue;
            try
            {
                if (ValueStr != "")
                    Value = float.Parse(ValueStr);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG426"), SettingsFile.BaseSettings.ProductName);
            }
            return Value;
        }

        /// <summary>
        /// Validates one edited cell and writes the corrected value back, formatted with the
        /// sensor's format string. Rows whose sensor could not be found are left as typed. The
        /// opposite bounds are read from the other cells' formatted text, so they reflect what the
        /// grid currently shows.
        /// </summary>
        private void SensorHistogramDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            UpdateWasMade = true;
            IxtaVex.Report.SensorHistogramInformation SensorHistogramInfo = SensorHistogramInfoList.Find(delegate(IxtaVex.Report.SensorHistogramInformation tmpSensorHistogramInfo)
            {
                return tmpSensorHistogramInfo.RowIndex == e.RowIndex;
            });
            if (SensorHistogramInfo != null && SensorHistogramInfo.SensorInfo != null)
            {
                double Value = GetFloatValue((string)SensorHistogramDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                if (e.ColumnIndex == 1)
                {
                    // An empty start value falls back to the sensor minimum. A value below the
                    // minimum, or one not below the current end value, is also reset to the
                    // minimum.
                    if (Value == float.MinValue)
                        Value = SensorHistogramInfo.SensorInfo.SensorMinimum;
                    else
                    {
                        if (Value < SensorHistogramInfo.SensorInfo.SensorMinimum)
                        {
                            System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1024"), SettingsFile.BaseSettings.ProductName);
                            Value = SensorHistogramInfo.SensorInfo.SensorMinimum;
                        }

                        float EndValue = float.Parse((string)SensorHistogramDataGridView.Rows[e.RowIndex].Cells[3].FormattedValue);

                        if (Value >= EndValue)
                        {
                            System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1025"), SettingsFile.BaseSettings.ProductName);
                            Value = SensorHistogramInfo.SensorInfo.SensorMinimum;
                        }
                    }

                }
                else if (e.ColumnIndex == 3)
                {
                    // The end value mirrors the start rules: an empty value, one above the sensor
                    // maximum, or one not above the start value is reset to the maximum.
                    if (Value == float.MinValue)
                        Value = SensorHistogramInfo.SensorInfo.SensorMaximum;
                    else
                    {
                        if (Value > SensorHistogramInfo.SensorInfo.SensorMaximum)
                        {
                            System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1026"), SettingsFile.BaseSettings.ProductName);
                            Value = SensorHistogramInfo.SensorInfo.SensorMaximum;
                        }

                        float StartValue = float.Parse((string)SensorHistogramDataGridView.Rows[e.RowIndex].Cells[1].FormattedValue);

                        if (Value <= StartValue)
                        {
                            System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1027"), SettingsFile.BaseSettings.ProductName);
                            Value = SensorHistogramInfo.SensorInfo.SensorMaximum;
                        }
                    }

                }
                else if (e.ColumnIndex == 2)
                {
                    float StartValue = float.Parse((string)SensorHistogramDataGridView.Rows[e.RowIndex].Cells[1].FormattedValue);
                    float EndValue = float.Parse((string)SensorHistogramDataGridView.Rows[e.RowIndex].Cells[3].FormattedValue);

                    // Bin width defaults to 5% of the range when empty, non-positive or wider than
                    // the range. With start 0 and end 100 that gives 5.
                    if (Value == float.MinValue)
                        Value = (float)((EndValue - StartValue) * 0.05);
                    else
                    {
                        if (Value <= 0)
                        {
                            System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1028"), SettingsFile.BaseSettings.ProductName);
                            Value = (float)((EndValue - StartValue) * 0.05);
                        }

                        if (Value > (EndValue - StartValue))
                        {
                            System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1029"), SettingsFile.BaseSettings.ProductName);
                            Value = (float)((EndValue - StartValue) * 0.05);
                        }
                    }
                }

                SensorHistogramDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Value.ToString(SensorHistogramInfo.SensorInfo.FormatString);
            }


        }

        /// <summary>
        /// Without any cell edit, the form's result becomes Cancel and the objects are left
        /// untouched. Otherwise each row is matched by RowIndex and its cell text is parsed back.
        /// The stored values are therefore the rounded, formatted ones shown in the grid.
        /// </summary>
        private void FormOKButton_Click(object sender, EventArgs e)
        {
            if (!UpdateWasMade)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            for (int RowIndex = 0; RowIndex < SensorHistogramDataGridView.Rows.Count; RowIndex++)
            {
                IxtaVex.Report.SensorHistogramInformation SensorHistogramInfo = SensorHistogramInfoList.Find(delegate(IxtaVex.Report.SensorHistogramInformation tmpSensorHistogramInfo)
                {
                    return tmpSensorHistogramInfo.RowIndex == RowIndex;
                });
                if (SensorHistogramInfo != null)
                {
                    SensorHistogramInfo.StartValue = float.Parse((string)SensorHistogramDataGridView.Rows[RowIndex].Cells[1].Value);
                    SensorHistogramInfo.BinWidth = float.Parse((string)SensorHistogramDataGridView.Rows[RowIndex].Cells[2].Value);
                    SensorHistogramInfo.EndValue = float.Parse((string)SensorHistogramDataGridView.Rows[RowIndex].Cells[3].Value);
                }

            }
        }


        /// <summary>
        /// Disposes the designer-created components before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportHistogramParametersForm));
            this.SensorHistogramDataGridView = new System.Windows.Forms.DataGridView();
            this.SensorNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BinWidthColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FormCancelButton = new System.Windows.Forms.Button();
            this.FormOKButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SensorHistogramDataGridView)).BeginInit();
            this.SuspendLayout(); 
            // SensorHistogramDataGridView
            // 
            this.SensorHistogramDataGridView.AllowUserToAddRows = false;
            this.SensorHistogramDataGridView.AllowUserToDeleteRows = false;
            this.SensorHistogramDataGridView.AllowUserToResizeColumns = false;
            this.SensorHistogramDataGridView.AllowUserToResizeRows = false;
            this.SensorHistogramDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.SensorHistogramDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.SensorHistogramDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.SensorHistogramDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SensorNameColumn,
            this.StartValueColumn,
            this.BinWidthColumn,
            this.EndValueColumn});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SensorHistogramDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.SensorHistogramDataGridView, "SensorHistogramDataGridView");
            this.SensorHistogramDataGridView.Name = "SensorHistogramDataGridView";
            this.SensorHistogramDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.SensorHistogramDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.SensorHistogramDataGridView_CellEndEdit);
            // 
            // SensorNameColumn
            // 
            resources.ApplyResources(this.SensorNameColumn, "SensorNameColumn");
            this.SensorNameColumn.Name = "SensorNameColumn";
            this.SensorNameColumn.ReadOnly = true;
            this.SensorNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SensorNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StartValueColumn
            // 
            resources.ApplyResources(this.StartValueColumn, "StartValueColumn");
            this.StartValueColumn.Name = "StartValueColumn";
            this.StartValueColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.StartValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // BinWidthColumn
            // 
            resources.ApplyResources(this.BinWidthColumn, "BinWidthColumn");
            this.BinWidthColumn.Name = "BinWidthColumn";
            this.BinWidthColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.BinWidthColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // EndValueColumn
            // 
            resources.ApplyResources(this.EndValueColumn, "EndValueColumn");
            this.EndValueColumn.Name = "EndValueColumn";
            this.EndValueColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.EndValueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FormCancelButton
            // 
            this.FormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.FormCancelButton, "FormCancelButton");
            this.FormCancelButton.Name = "FormCancelButton";
            this.FormCancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOKButton
            // 
            this.FormOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.FormOKButton, "FormOKButton");
            this.FormOKButton.Name = "FormOKButton";
            this.FormOKButton.UseVisualStyleBackColor = true;
            this.FormOKButton.Click += new System.EventHandler(this.FormOKButton_Click);
            // 
            // ReportHistogramParametersForm
            // 
            this.AcceptButton = this.FormOKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.FormCancelButton;
            this.Controls.Add(this.FormCancelButton);
            this.Controls.Add(this.FormOKButton);
            this.Controls.Add(this.SensorHistogramDataGridView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportHistogramParametersForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.SensorHistogramDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DataGridView SensorHistogramDataGridView;
        private Button FormCancelButton;
        private Button FormOKButton;
        /// <summary>
        /// This is the caller's list. Its items are updated in place, including the RowIndex and
        /// SensorInfo set by the constructor.
        /// </summary>
        private List<IxtaVex.Report.SensorHistogramInformation> SensorHistogramInfoList;
        /// <summary>
        /// Set by any finished cell edit, even one that leaves the value unchanged. While it is
        /// false, OK writes nothing back.
        /// </summary>
        private bool UpdateWasMade = false;
        private DataGridViewTextBoxColumn SensorNameColumn;
        private DataGridViewTextBoxColumn StartValueColumn;
        private DataGridViewTextBoxColumn BinWidthColumn;
        private DataGridViewTextBoxColumn EndValueColumn;
        private System.ComponentModel.IContainer components;
    }
}
