/*
 * Dialog that asks for a written reason for each alarm the CFR database reports as unexplained.
 * The constructor loads those alarms into a list. Load fills the combo box from that list in the
 * same order, so one index addresses both. Each accepted reason is written to the database, and
 * that alarm is removed from both the list and the combo box. The dialog closes with OK once none
 * remain. NoAlarm lets a caller see beforehand whether there is anything to explain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using AuxiliaryLibrary.Tools;
using CFR;
using IxtaVex.Settings;

namespace DataNetR3
{
    public partial class UpdateAlarmReasonForm : Form
    {
        /// <summary>
        /// Alarms still waiting for a reason, kept in the same order as the combo box items.
        /// </summary>
        private List<AlarmEventInformation> AlarmEventInfoList;

        public bool NoAlarm
        {
            get
            {
                // True both when the lookup produced no list and when it produced an empty one.
                return AlarmEventInfoList == null || !(AlarmEventInfoList.Count > 0);
            }
        }

        public UpdateAlarmReasonForm()
        {
            InitializeComponent();
            Icon = SettingsFile.BaseSettings.GetIcon();

            // The list arrives through the out parameter of FindUnexplainedAlarms.
            SettingsFile.CFRDB.FindUnexplainedAlarms(out AlarmEventInfoList);
        }

        private void UpdateAlarmReasonForm_Load(object sender, EventArgs e)
        {
            AlarmEventComboBox.Items.Clear();

            // Item i of the combo box is the description of AlarmEventInfoList[i], which the OK
            // handler relies on when it indexes the list with SelectedIndex.
            for (int i = 0; i < AlarmEventInfoList.Count; i++)
                AlarmEventComboBox.Items.Add(AlarmEventInfoList[i].Description);

            AlarmEventComboBox.SelectedIndex = 0;
        }

        private void ValidateKeyPress(object sender, KeyPressEventArgs e)
        {
            // The key character is cast to a byte for the check; a rejected key is swallowed
            // through Handled, and the character is echoed in the message.
            if (!Validation.ValidateKey((byte)e.KeyChar))
            {
                e.Handled = true;
                MessageBox.Show(string.Format("'{0}': {1}", e.KeyChar, SettingsFile.BaseSettings.GetString("MSG414")), SettingsFile.BaseSettings.ProductName);
            }
        }

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            // When ValidateString rejects the text, the handler returns without any message of its
            // own here.
            if (!Validation.ValidateString(ReasonTextBox.Text))
                return;

            // Reasons shorter than three characters are refused; "ok" (length 2) is rejected,
            // "yes" (length 3) passes.
            if (ReasonTextBox.Text.Length < 3)
            {
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG415"), SettingsFile.BaseSettings.ProductName);
                return;
            }

            // The database is updated first, and then the same index is removed from the list and
            // from the combo box so the two stay aligned.
            SettingsFile.CFRDB.UpdateAlarmReason(AlarmEventInfoList[AlarmEventComboBox.SelectedIndex], ReasonTextBox.Text);

            AlarmEventInfoList.RemoveAt(AlarmEventComboBox.SelectedIndex);
            AlarmEventComboBox.Items.RemoveAt(AlarmEventComboBox.SelectedIndex);

            // Once the last alarm has a reason, the dialog ends with OK.
            if (AlarmEventComboBox.Items.Count == 0)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            ReasonTextBox.Text = "";
            AlarmEventComboBox.SelectedIndex = 0;

            // The remaining count is placed between two message strings, with one pair of strings
            // for exactly one alarm left and another pair for more.
            if (AlarmEventComboBox.Items.Count == 1)
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG416") + AlarmEventComboBox.Items.Count.ToString() + SettingsFile.BaseSettings.GetString("MSG417"), SettingsFile.BaseSettings.ProductName);
            else
                MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG418") + AlarmEventComboBox.Items.Count.ToString() + SettingsFile.BaseSettings.GetString("MSG419"), SettingsFile.BaseSettings.ProductName);
        }


    }

}
