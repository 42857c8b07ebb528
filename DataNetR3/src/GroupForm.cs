/*
 * Lets the user name a contact group and pick its members from the global contact list, editing
 * the GroupContactsInformation passed in. The constructor ensures the group has a list, and Load
 * checks the rows of the group's current members. Only an OK click that passes validation rebuilds
 * the group's list and name from the form, so cancelling leaves the object unchanged.
 */
using System;

using IxtaVex;
using IxtaVex.Devices;

using AuxiliaryLibrary.Tools;
using Validation = AuxiliaryLibrary.Tools.Validation;

namespace DataNetR3
{
    public partial class GroupForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caller's object, changed in place by UpdateContactLists; the caller reads the result
        /// from it after DialogResult.OK.
        /// </summary>
        GroupContactsInformation GroupInfo;

        #region Constructores

        public GroupForm(GroupContactsInformation GroupInfo)
        {
            this.GroupInfo = GroupInfo;

            // Done before any other use so that Load and UpdateContactLists can rely on a non-null
            // list.
            if (GroupInfo.ContactList == null)
            {
                GroupInfo.ContactList = new SList<ContactInformation>();
            }

            InitializeComponent();

            this.Icon = SettingsFile.BaseSettings.GetIcon();
        }

        #endregion

        private void GroupForm_Load(object sender, EventArgs e)
        {
            // The global contacts are copied into an ArrayList to serve as the DataSource;
            // DisplayMember names the member whose value each row shows.
            System.Collections.ArrayList DataSourceBoard = new System.Collections.ArrayList();

            foreach (ContactInformation item in SettingsFile.BaseSettings.ContactsInfoList)
            {   
                DataSourceBoard.Add(item);
            }

            ContactsCheckedListBox.DataSource = DataSourceBoard;
            ContactsCheckedListBox.DisplayMember = "GetName";
                        
            if ((GroupInfo.ContactList != null) && (GroupInfo.ContactList.Count > 0))
            {
                int index;

                foreach (ContactInformation contactItem in GroupInfo.ContactList)
                {
                    // IndexOf matches by the items' Equals, so a member missing from the global
                    // list gives -1 and is skipped; it is then also dropped from the group on OK.
                    index = ContactsCheckedListBox.Items.IndexOf(contactItem);

                    if (index >= 0)
                    {
                        this.ContactsCheckedListBox.SetItemChecked(index, true);
                    }
                }
            }

            GroupNameTextBox.Text = GroupInfo.Name;
        }

        private void UpdateContactLists()
        {
            // The list is rebuilt from the checked rows in display order, so unchecked members are
            // removed.
            GroupInfo.ContactList.Clear();
            ContactInformation item;

            foreach (object checkedItem in ContactsCheckedListBox.CheckedItems)
            {
                item = (ContactInformation)checkedItem;

                GroupInfo.ContactList.Add(item);
            }

            GroupInfo.Name = GroupNameTextBox.Text;
        }
        private void FormOKButton_Click(object sender, EventArgs e)
        {
            // An empty name shows a message and keeps the form open; the OK button has no
            // DialogResult of its own, so the dialog closes only below.
            if (GroupNameTextBox.Text == "")
            {
                System.Windows.Forms.MessageBox.Show(SettingsFile.BaseSettings.GetString("MSG654"), SettingsFile.BaseSettings.ProductName);

                return;
            }

            // A name rejected by ValidateString also keeps the form open, with no message from
            // this method.
            if (!Validation.ValidateString(GroupNameTextBox.Text))
            {
                return;
            }

            UpdateContactLists();

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void ValidateKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The (byte) cast keeps only the low 8 bits of the character code before ValidateKey
            // checks it; setting Handled stops a rejected key from reaching the box.
            if (!Validation.ValidateKey((byte)e.KeyChar))
            {
                e.Handled = true;

                System.Windows.Forms.MessageBox.Show("'" + e.KeyChar + "': " + SettingsFile.BaseSettings.GetString("MSG414"), SettingsFile.BaseSettings.ProductName);
            }
        }
    }
}
