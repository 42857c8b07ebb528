/*
 * A dialog for picking contacts and contact groups from the application's settings lists. The
 * selection passed in, or an empty one, is used on load to pre-check entries with the same
 * ContactID, and the toggle box checks or unchecks every entry. Pressing OK rewrites
 * ContactGroupList from the checked entries and sets ListWasUpdated if the selection changed.
 * NonBaseContactGroupList then gives the selection as individual contacts, with groups expanded.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using IxtaVex.Devices;
using IxtaVex.Settings;

namespace IxtaVex.Forms
{
    public partial class SelectContactsForm : Form
    {
        SList<BaseContactInformation> SMSContactGroupList;
        /// <summary>
        /// Once true it stays true for the life of the form; nothing here resets it.
        /// </summary>
        public bool ListWasUpdated = false;
        public SList<BaseContactInformation> ContactGroupList
        {
            get
            {
                return SMSContactGroupList;
            }
        }


        /// <summary>
        /// Builds a fresh list on each read: plain contacts are added, each group adds its
        /// ContactList, and other entry types are skipped. Duplicates are kept, so a contact chosen
        /// directly and through a group appears twice.
        /// </summary>
        public SList<ContactInformation> NonBaseContactGroupList
        {
            get
            {
                SList<ContactInformation> list = new SList<ContactInformation>();
                foreach (BaseContactInformation bci in ContactGroupList)
                {
                    if (bci is ContactInformation)
                    {                        
                        list.Add(bci as ContactInformation);
                    }
                    else if(bci is GroupContactsInformation)
                    {                        
                        list.AddRange((bci as GroupContactsInformation).ContactList);
                    }
                }
                return list;
            }
        }

        public SelectContactsForm(SList<BaseContactInformation> SMSContactGroupList)
        {
            this.SMSContactGroupList = SMSContactGroupList;
            InitializeComponent();
            Icon = SettingsFile.BaseSettings.GetIcon();
        }

        public SelectContactsForm()
        {
            SMSContactGroupList = new SList<BaseContactInformation>();
            InitializeComponent();
            Icon = SettingsFile.BaseSettings.GetIcon();
        }

        public SelectContactsForm(SList<ContactInformation> SMSContactGroupList)
        {
            // Builds a new base-typed list from the contacts' array, so UpdateContactLists edits
            // that list rather than the argument.
            this.SMSContactGroupList = new SList<BaseContactInformation>(SMSContactGroupList.ToArray());
            InitializeComponent();
            Icon = SettingsFile.BaseSettings.GetIcon();
        }

        private void SelectContactsForm_Load(object sender, EventArgs e)
        {            
            ArrayList ContactsArrayList = new ArrayList();
            // Runs before the list is filled, so here it mainly sets the toggle caption and does
            // not undo the pre-checking below.
            ToggleAllCheckBox_CheckedChanged(null, null);

            //Creates list of Contacts for Easier selection in the UI
            foreach (GroupContactsInformation groupContactsInfo in SettingsFile.BaseSettings.GroupContactsInfoList)
            {
                ContactsArrayList.Add(groupContactsInfo);                
            }
            foreach (ContactInformation contactInfo in SettingsFile.BaseSettings.ContactsInfoList)
            {
                ContactsArrayList.Add(contactInfo);                
            }

            //Puts contacts in the UI and if they are already in someones contact list they are on auto selected.
            ContactsCheckedListBox.DataSource = ContactsArrayList;
            // Groups are listed before individual contacts; DisplayMember names the member shown
            // for each entry.
            ContactsCheckedListBox.DisplayMember = "GetName";

            if (ContactGroupList.Count > 0)
            {
                // For each selected entry, only the first list item with the same ContactID is
                // checked; a selection with no match stays unchecked.
                foreach(BaseContactInformation BCI in ContactGroupList)
                {
                    for (int i = 0; i < ContactsCheckedListBox.Items.Count; i++)
                    {
                        BaseContactInformation contact = (BaseContactInformation)ContactsCheckedListBox.Items[i];
                        if (contact.ContactID == BCI.ContactID)
                        {
                            ContactsCheckedListBox.SetItemChecked(i, true);
                            break;
                        }
                    }                    
                }
            }
        }

        private void UpdateContactLists()
        {
            // The old selection is copied before Clear because ContactGroupList is refilled in
            // place. A change is flagged when a checked item is not in the copy, as judged by
            // Contains, or when the counts differ. Example: old {A, B} with {A} checked adds
            // nothing new, but 2 differs from 1, so ListWasUpdated becomes true.
            List<BaseContactInformation> oldlist = new List<BaseContactInformation>(ContactGroupList);

            ContactGroupList.Clear();
            foreach(BaseContactInformation bci in ContactsCheckedListBox.CheckedItems)
            {
                ContactGroupList.Add(bci);
                if (!ListWasUpdated)
                {
                    if (!oldlist.Contains(bci))
                    {
                        ListWasUpdated = true;
                    }
                }
            }

            if (!ListWasUpdated)
            {
                if (oldlist.Count != ContactGroupList.Count)
                {
                    ListWasUpdated = true;
                }
            }
        }

        private void FormOKButton_Click(object sender, EventArgs e)
        {
            UpdateContactLists();
        }

        private void ToggleAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < ContactsCheckedListBox.Items.Count; i++)
            {                
                // Every entry follows the toggle, replacing any checks made by hand.
                ContactsCheckedListBox.SetItemChecked(i, ToggleAllCheckBox.Checked);
            }
            UpdateToggleText();
        }

        private void UpdateToggleText()
        {
            ToggleAllCheckBox.Text = ToggleAllCheckBox.Checked ? SettingsFile.BaseSettings.GetString("MSG1895") : SettingsFile.BaseSettings.GetString("MSG1896");
        }
    }
}
