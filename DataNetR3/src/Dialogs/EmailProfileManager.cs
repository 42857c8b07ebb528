/*
 * Lets the user add, edit and remove email profiles, then on OK checks them, asks for a reason in
 * CFR mode and hands the result back through EmailProfiles and SelectedProfile. The constructor
 * fills EmailProfiles with each given profile's Clone result, Load puts those objects into the
 * list box, and each selection shows an EmailProfileControl in the right panel. Add, edit and
 * remove clicks record ActionInformation entries in CFRActionsInfoList. OK writes the active
 * entries to the CFR database only when CFRMode is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using IxtaVex.CFR;
using CFR;
using IxtaVex.Communication;
using DataNetR3.Controls;
using IxtaVex.Settings;

namespace DataNetR3.Dialogs
{
    public partial class EmailProfileManager : Form
    {
        /// <summary>
        /// These resource strings are read once, when the type loads. They also mark
        /// ActionInformation.Details, so the edit and remove handlers find earlier add or edit
        /// entries by comparing Details against them.
        /// </summary>
        private static readonly string ADD_PROFILE = SettingsFile.BaseSettings.GetString("MSG1813");
        private static readonly string EDIT_PROFILE = SettingsFile.BaseSettings.GetString("MSG1814");
        private static readonly string REMOVE_PROFILE = SettingsFile.BaseSettings.GetString("MSG1815");

        /// <summary>
        /// Holds the cloned profiles until OK succeeds, when it is rebuilt from the list box
        /// contents in list order.
        /// </summary>
        public List<EmailProfileInformation> EmailProfiles = new List<EmailProfileInformation>();

        ///<summary>Index of the profile that was initially selected.</summary>
        private readonly int InitialIndex;

        /// <summary>
        /// The list box selection as an EmailProfileInformation, or null when nothing is selected.
        /// </summary>
        private EmailProfileInformation Selected
        {
            get
            {
                return ProfileListView.SelectedItem as EmailProfileInformation;
            }
        }

        /// <summary>
        /// Set only in OKBtn_Click, to the list box selection at confirmation; null if the list was
        /// empty.
        /// </summary>
        public EmailProfileInformation SelectedProfile { get; set; }

        /// <summary>List containining the information of the CFR Action types happened in the GeneralSettings Page.</summary>
        private List<ActionInformation> CFRActionsInfoList = new List<ActionInformation>();

        ///<summary>Constructor.</summary>
        public EmailProfileManager(EmailProfileInformation[] Profiles, int SelectedIndex)
        {
            InitializeComponent();
            foreach (EmailProfileInformation Profile in Profiles)
            {
                // The as cast stores null if Clone returns some other type.
                EmailProfiles.Add(Profile.Clone() as EmailProfileInformation);
            }
            // Applied in Load only when the list has items.
            InitialIndex = SelectedIndex;
        }

        ///<summary>Shows the profile in the right side of the dialog.</summary>
        ///<param name="Selected"> The email profile to be shown.</param>
        private void ShowProfile(EmailProfileInformation Selected)
        {
            // A new editor control is built for every selection, and Panel2 is cleared first so
            // only one editor is ever shown; a null profile just empties the panel.
            if (Selected != null)
            {
                EmailProfileControl Config = new EmailProfileControl(Selected);
                Config.Dock = DockStyle.Fill;
                MainSplitContainer.Panel2.Controls.Clear();
                MainSplitContainer.Panel2.Controls.Add(Config);
            }
            else
            {
                MainSplitContainer.Panel2.Controls.Clear();
            }
        }

        ///<summary>Event handler of the profiles ListView selection change.</summary>
        ///<param name="sender">Object that send's this </param>
        ///<param name="e">Event Args</param>
        private void ProfileListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the buttons keep their previous state; read-only profiles disable
            // both edit and remove.
            if (Selected != null)
            {
                MainSplitContainer.Panel2.Enabled = true;
                
                editButton.Enabled=!Selected.ReadOnly;
                removeButton.Enabled=!Selected.ReadOnly;

            }

            // Runs for a null selection too, clearing the editor.
            ShowProfile(Selected);
        }

        ///<summary>Fill in email profiles to be viewed and selected by the user</summary>
        private void EmailProfileManager_Load(object sender, EventArgs e)
        {
            // The list shows each profile's Name property because DisplayMember is set to "Name".
            ProfileListView.Items.AddRange(EmailProfiles.ToArray());
            ProfileListView.DisplayMember = "Name";
            ProfileListView.Focus();
            if (ProfileListView.Items.Count > 0)
            {
                ProfileListView.SelectedIndex = InitialIndex;
            }
        }

        /// <summary>
        /// The new profile gets a resource-string name and an active ADD_PROFILE entry before it is
        /// appended to the list.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            EmailProfileInformation newProfile = new EmailProfileInformation(SettingsFile.BaseSettings.GetString("MSG1531"));

            // CFR
            ActionInformation actionInfo = new ActionInformation(this, DataBaseActions.AddEmailProfile);
            actionInfo.Tag = newProfile;
            actionInfo.Details = ADD_PROFILE;
            actionInfo.Active = true;
            CFRActionsInfoList.Add(actionInfo);

            ProfileListView.Items.Add(newProfile);
            // Selecting the new last item raises SelectedIndexChanged, which shows its editor and
            // sets editButton from ReadOnly; the following line then disables editButton again, so
            // this order matters.
            ProfileListView.SelectedIndex = ProfileListView.Items.Count - 1;

            MainSplitContainer.Panel2.Enabled = true;
            editButton.Enabled = false;
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            MainSplitContainer.Panel2.Enabled = true;
            editButton.Enabled = false;

            EmailProfileInformation emailProfileInfo = ProfileListView.SelectedItem as EmailProfileInformation;
            // At most one add-or-edit entry is kept per profile. For example, after adding a
            // profile and then clicking edit, the existing ADD_PROFILE entry matches through
            // Equals, so no EDIT_PROFILE entry is added.
            bool profileAdded = CFRActionsInfoList.Where(ActionInfo => ((ActionInfo.Details == EDIT_PROFILE || ActionInfo.Details == ADD_PROFILE) && (ActionInfo.Tag as EmailProfileInformation).Equals(emailProfileInfo)))
                                                  .Count() > 0;
            if (!profileAdded && emailProfileInfo != null)
            {
                // CFR
                ActionInformation actionInfo = new ActionInformation(this, DataBaseActions.AddEmailProfile);
                actionInfo.Tag = emailProfileInfo;
                actionInfo.Details = EDIT_PROFILE;
                actionInfo.Active = true;
                CFRActionsInfoList.Add(actionInfo);
            }
        }

        ///<summary>Ok button click event to verify profiles validity.</summary>
        ///<param name="sender">Object that send's this </param>
        ///<param name="e">Event Args</param>
        private void OKBtn_Click(object sender, EventArgs e)
        {
            // The first invalid profile is named in a tooltip for 3000 ms. Setting DialogResult to
            // None cancels the close that OKBtn's own DialogResult would cause.
            foreach (EmailProfileInformation ProfileInfo in ProfileListView.Items.Cast<EmailProfileInformation>())
            {
                if (!ProfileInfo.Valid)
                {
                    toolTip.Show(SettingsFile.BaseSettings.GetString("MSG1037") + SettingsFile.BaseSettings.SPACE + ProfileInfo.Name + SettingsFile.BaseSettings.SPACE + SettingsFile.BaseSettings.GetString("MSG1834"), ProfileListView, 3000);
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // CFR
            string reason = "";
            // The reason entered here is shared by every recorded action. Cancelling the
            // ReasonForm keeps the dialog open with nothing applied.
            if (SettingsFile.BaseSettings.CFRMode)
            {
                ReasonForm reasonForm = new ReasonForm();
                if (reasonForm.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                {
                    DialogResult = DialogResult.None;
                    return;
                }
                reason = reasonForm.GetReason();
            }

            // A non-empty list needs a selection. This check comes after the reason prompt, so a
            // failed check means the reason is asked for again on the next OK.
            if (ProfileListView.Items.Count > 0 && ProfileListView.SelectedItem == null)
            {
                toolTip.Show(SettingsFile.BaseSettings.GetString("MSG1532"), ProfileListView, 3000);
                DialogResult = DialogResult.None;
                return;
            }

            // Removed profiles drop out and added ones come in, all in list box order.
            EmailProfiles.Clear();
            EmailProfiles.AddRange(ProfileListView.Items.Cast<object>().Select(profile => profile as EmailProfileInformation));
            SelectedProfile = ProfileListView.SelectedItem as EmailProfileInformation;

            // CFR
            if (SettingsFile.BaseSettings.CFRMode)
            {
                // Each active entry is written with the shared reason, -1 and an empty string.
                // Outside CFR mode the recorded entries are not written.
                foreach (ActionInformation actionInformation in CFRActionsInfoList)
                {
                    if (actionInformation.Active)
                    {
                        SettingsFile.CFRDB.AddActionToDataBase(actionInformation.ActionType, reason, -1, "", actionInformation.Details);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no profile is selected or the selected profile is read-only.
        /// </summary>
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            if (ProfileListView.SelectedItem != null && !(ProfileListView.SelectedItem as EmailProfileInformation).ReadOnly)
            {
                EmailProfileInformation emailProfileInfo = ProfileListView.SelectedItem as EmailProfileInformation;

                // CFR
                ActionInformation actionInfo = new ActionInformation(this, DataBaseActions.AddEmailProfile);
                actionInfo.Tag = emailProfileInfo;
                actionInfo.Details = REMOVE_PROFILE;
                actionInfo.Active = true;
                // Earlier add or edit entries for this profile are dropped before the remove entry
                // is added. For example, after add then remove, only the REMOVE_PROFILE entry
                // remains for that profile.
                CFRActionsInfoList.RemoveAll(ActionInformation => ((ActionInformation.Details == EDIT_PROFILE || 
                                                                    ActionInformation.Details == ADD_PROFILE) && 
                                                                   (ActionInformation.Tag as EmailProfileInformation).Equals(emailProfileInfo)));
                CFRActionsInfoList.Add(actionInfo);

                ProfileListView.Items.RemoveAt(ProfileListView.SelectedIndex);
            }
        }
    }
}
