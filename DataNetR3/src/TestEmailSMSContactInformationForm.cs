/*
 * Picks a recipient for a test email or SMS. The recipient is either a saved contact that has an
 * address of the needed kind, or a value typed in. On OK the choice is exposed through
 * ContactInfo, and the two radio buttons switch which input is enabled.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using IxtaVex;
using System.Collections;

namespace DataNetR3
{
    public partial class TestEmailSMSContactInformationForm : Form
    {
        private bool EMail = true;
        public ContactInformation ContactInfo;

        public TestEmailSMSContactInformationForm(bool EMail)
        {
            InitializeComponent();

            Icon = SettingsFile.BaseSettings.GetIcon();

            this.EMail = EMail;

            if (!EMail)
            {
                EmailAddressPhoneNumberRadioButton.Text = SettingsFile.BaseSettings.GetString("MSG1043");
            }

            ContactsComboBox.Items.Clear();
            ArrayList DisplayContacts = new ArrayList();
            foreach (ContactInformation ContactFound in SettingsFile.BaseSettings.ContactsInfoList)
            {
                // Email mode lists contacts with an email address; SMS mode lists those with a
                // phone number.
                if (((ContactFound.Email != "") && (EMail == true)) || ((ContactFound.PhoneNumber != "") && (EMail == false)))
                    DisplayContacts.Add(ContactFound);
            }
            ContactsComboBox.DataSource = DisplayContacts;
            ContactsComboBox.DisplayMember = "GetName";

            // With no matching contacts, only manual entry is possible.
            if (ContactsComboBox.Items.Count < 1)
            {
                ContactListRadioButton.Enabled = false;
                EmailAddressPhoneNumberRadioButton.Checked = true;
            }
            else
                ContactListRadioButton.Checked = true;

            UpdateFieldsStates();
        }

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            if (ContactListRadioButton.Checked)
            {
                ContactInfo = (ContactInformation)ContactsComboBox.SelectedItem;
            }
            else
            {
                // Empty input shows a message and returns without setting DialogResult, so the
                // dialog stays open.
                if (EmailAddressPhoneNumberTextBox.Text == "")
                {
                    if (EMail)
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1044"), SettingsFile.BaseSettings.ProductName);
                    else
                        MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG1045"), SettingsFile.BaseSettings.ProductName);

                    return;
                }

                // A new contact carries only the typed email or phone number.
                ContactInfo = new ContactInformation();

                if (EMail)
                {
                    ContactInfo.Email = EmailAddressPhoneNumberTextBox.Text;
                }
                else
                {
                    ContactInfo.PhoneNumber = EmailAddressPhoneNumberTextBox.Text;
                }
            }

            // The OK button has no DialogResult of its own, so setting it here is what closes the
            // dialog.
            DialogResult = DialogResult.OK;
        }

        private void UpdateFieldsStates()
        {
            ContactsComboBox.Enabled = ContactListRadioButton.Checked;
            EmailAddressPhoneNumberTextBox.Enabled = EmailAddressPhoneNumberRadioButton.Checked;
        }

        private void ContactListRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateFieldsStates();
        }

        private void EmailAddressPhoneNumberRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateFieldsStates();
        }
    }
}
