/*
 * Drives one wizard page that collects a user's contact and industry details and stores them in
 * the software module. On Load it adds required-field markers, fills the labels and both drop-down
 * lists, then fills in any stored user information. The host's navigation delegates, copied from
 * the construction packet, let UpdateDisplay set the header, body, stage and button states.
 * Reading Next validates the inputs and, if they pass, writes them to the module before naming the
 * online activation stage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using SoftwareSpace;

namespace Registration
{
    internal partial class UserDetails : UserControl, IStage
    {
        #region Declarations

        /// <summary>
        /// Host callbacks taken from the construction packet; they must be set before UpdateDisplay
        /// runs, since it calls them without null checks.
        /// </summary>
        internal SetNextDelegate SetNext;
        internal SetBackDelegate SetBack;
        internal SetCancelDelegate SetCancel;
        internal SetHeaderDelegate SetHeader;
        internal SetBodyDelegate SetBody;
        internal SetStageDelegate SetStage;

        private DockControls.TextBoxVerifier EmailVerifier;

        private SoftwareSpace.Software Module;

        /// <summary>
        /// Reading this property is not free: each read runs validation and, on success, pushes the
        /// details into Module again, returning Null when the page should stay.
        /// </summary>
        public StageEnum Next
        {
            get
            {
                if (Finalize()) return StageEnum.OnlineActivation;
                return StageEnum.Null;
            }

        }

        /// <summary>
        /// Names must match the controls' Name values. The list drives both the asterisk markers
        /// and the required-field check, where the substring "Combo" or "TextBox" picks the test,
        /// so a name holding neither is never checked for emptiness.
        /// </summary>
        private string[] AsteriskControls = new string[] { "NameTextBox",
                                                         "CompanyTextBox",
                                                         "EmailTextBox",
                                                         "VerifyEmailTextBox",
                                                         "IndustryCombo",
                                                         "CountryCombo"
                                                        };
        #endregion

        #region Constructor

        public UserDetails(SoftwareSpace.Software Module,  ConstructionPacket ConstructionInfo)
        {
            InitializeComponent();
            this.Module = Module;
            // SetCancel is not among the delegates copied here.
            this.SetNext = ConstructionInfo.SetNext;
            this.SetBack = ConstructionInfo.SetBack;
            this.SetHeader = ConstructionInfo.SetHeader;
            this.SetBody = ConstructionInfo.SetBody;
            this.SetStage = ConstructionInfo.SetStage;
        }
        #endregion

        private void UserDetails_Load(object sender, EventArgs e)
        {
            // Lists are filled before stored values are loaded, because LoadLicenseInfo selects
            // entries by index and by name and finds nothing in an empty list.
            PlaceAsterisks();
            InitializeFields();
            LoadLicenseInfo();
        }
        /// <summary>
        /// Called by the host when this page is shown; it enables both Back and Next and raises the
        /// control above sibling pages.
        /// </summary>
        public void UpdateDisplay()
        {
            SetStage(StageEnum.FillInUserDetails);
            SetHeader(SettingsFile.GetString("MSG1131"));
            SetBody(SettingsFile.GetString("MSG1132"));
            SetBack(true);
            SetNext(true);
            BringToFront();
            Invalidate();
        }
        #region Function Calls

        private void ReplaceEmailPlaceHolder()
        {

        }
      

        /// <summary>
        /// Insert Aestrick symbols to mandatory fields
        /// </summary>
        private void PlaceAsterisks()
        {
            Point AsteriskLocation;
            // Each marker goes 5 pixels right of its control on the same row: a box at X=100 that
            // is 200 wide gets its 18x18 asterisk at X=305.
            foreach (string ControlName in AsteriskControls)
                try
                {
                    // A name with no matching control gives null here, so the next member access
                    // throws and the catch skips only that marker.
                    AsteriskLocation = this.Controls[ControlName].Location;
                    PictureBox Asterisk = new PictureBox();
                    Asterisk.Image = Properties.Resources.asterisk;
                    Asterisk.Size = new Size(18, 18);
                    AsteriskLocation.X += this.Controls[ControlName].Size.Width + 5;
                    Asterisk.Location = AsteriskLocation;
                    this.Controls.Add(Asterisk);
                }
                catch (Exception) { }
        }

        /// <summary>
        /// InilializeFields
        /// </summary>
        private void InitializeFields()
        {
            try
            {
                // Only the industry list is cleared; the country list is added to without
                // clearing, and its duplicate check keeps a repeat call from adding the same names
                // again.
                IndustryCombo.Items.Clear();

                NameLabel.Text = SettingsFile.GetString("MSG006");
                CompanyLabel.Text = SettingsFile.GetString("MSG1136");
                EmailLabel.Text = SettingsFile.GetString("MSG1137");
                PhoneLabel.Text = SettingsFile.GetString("MSG1138");
                CountryLabel.Text = SettingsFile.GetString("MSG1139");
                StateLabel.Text = SettingsFile.GetString("MSG1140");
                CityLabel.Text = SettingsFile.GetString("MSG1141");
                ZipLabel.Text = SettingsFile.GetString("MSG1142");
                StreetLabel.Text = SettingsFile.GetString("MSG1143");
                IndustryLabel.Text = SettingsFile.GetString("MSG2121");
                NewsletterCheckBox.Checked = true;
                NewsletterCheckBox.Text  = SettingsFile.GetString("MSG1195");


                // Several specific cultures share one region, such as en-US and es-US, so the
                // Contains check keeps each country name once.
                foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.InstalledWin32Cultures))
                {
                    try
                    {
                        // Cultures whose identifier RegionInfo cannot map throw here; the inner
                        // catch drops just that culture so the loop goes on.
                        RegionInfo ri = new RegionInfo(ci.LCID);
                        if (!CountryCombo.Items.Contains(ri.EnglishName))
                            CountryCombo.Items.Add(ri.EnglishName);
                        // Once Sorted is true, later adds insert in alphabetical order, so setting
                        // it on each pass keeps the list sorted as it grows.
                        CountryCombo.Sorted = true;
                    }
                    catch (Exception) { }
                }

                string[] Items = new string[] 
            {
                SettingsFile.GetString("MSG1172"),
                SettingsFile.GetString("MSG1173"),
                SettingsFile.GetString("MSG1174"),
                SettingsFile.GetString("MSG1175"),
                SettingsFile.GetString("MSG1176"),
                SettingsFile.GetString("MSG1177"),
                SettingsFile.GetString("MSG1178"),
                SettingsFile.GetString("MSG1179"),
                SettingsFile.GetString("MSG1180"),
                SettingsFile.GetString("MSG1181"),
                SettingsFile.GetString("MSG1182"),
                SettingsFile.GetString("MSG1183"),
                SettingsFile.GetString("MSG1184"),
                SettingsFile.GetString("MSG1185"),
                SettingsFile.GetString("MSG1186"),
                SettingsFile.GetString("MSG1187"),
                SettingsFile.GetString("MSG1188"),
                SettingsFile.GetString("MSG1189"),
                SettingsFile.GetString("MSG1190"),
                SettingsFile.GetString("MSG1191")
            };
                foreach (string Item in Items)
                {
                    if (!IndustryCombo.Items.Contains(Item))
                        IndustryCombo.Items.Add(Item);
                }
                // Sorting reorders the entries away from the key order above, so positions in this
                // list follow the localized text.
                IndustryCombo.Sorted = true;
            }
            catch (Exception) { }


        }

        /// <summary>
        /// Loads License Information to the fields
        /// </summary>
        private void LoadLicenseInfo()
        {
                // The stored industry is an index into the sorted list: -1 clears the selection,
                // and an index past the item count throws. The country is found by the name stored.
                IndustryCombo.SelectedIndex = Module.Validata.UserInfo.IndustryIndex;
                // IndexOf returns -1 for a country not in the list, which leaves nothing selected
                // and makes the required-field check stop on it.
                CountryCombo.SelectedIndex = CountryCombo.Items.IndexOf(Module.Validata.UserInfo.Country);
                NameTextBox.Text = Module.Validata.UserInfo.Name;
                CompanyTextBox.Text = Module.Validata.UserInfo.Company;
                // Both email boxes get the stored value, so an unchanged saved address passes the
                // match check.
                EmailTextBox.Text = VerifyEmailTextBox.Text = Module.Validata.UserInfo.Email;
                PhoneTextBox.Text = Module.Validata.UserInfo.Phone;
                StateTextBox.Text = Module.Validata.UserInfo.State;
                CityTextBox.Text = Module.Validata.UserInfo.City;
                ZipTextBox.Text = Module.Validata.UserInfo.Zip;
                StreetTextBox.Text = Module.Validata.UserInfo.Street;
                NewsletterCheckBox.Checked = Module.Validata.UserInfo.SubscribeNewsletter;
        }
      

        /// <summary>
        /// Verifes correctness of the fields
        /// </summary>
        /// <returns>true: All controls entered correctly, false: Otherwise</returns>
        private bool VerifyDetails()
        {
            // Checks run in a fixed order and stop at the first failure: email format, then the
            // confirmation match, then the required fields in list order.
            if (!IsValidEmail(EmailTextBox.Text))
            {
                toolTip.Show(SettingsFile.GetString("MSG2117"), EmailTextBox, 3000);
                return false;
            }
            if (VerifyEmailTextBox.Text != EmailTextBox.Text)
            {
                // The confirmation box is cleared on a mismatch so the user has to type it again.
                VerifyEmailTextBox.Text = string.Empty;
                toolTip.Show(SettingsFile.GetString("MSG2118"), VerifyEmailTextBox, 3000);
                return false;
            }
            foreach (string ControlName in AsteriskControls)
                try
                {
                    bool Empty = false;
                    // A combo counts as empty only with no selected item; a text box only when its
                    // text is exactly empty, so whitespace passes.
                    if (ControlName.Contains("Combo"))
                        if (((ComboBox)this.Controls[ControlName]).SelectedItem == null)
                            Empty = true;
                    if (ControlName.Contains("TextBox"))
                        if (((TextBox)this.Controls[ControlName]).Text == string.Empty)
                            Empty = true;
                    if (Empty)
                    {
                        toolTip.Show(SettingsFile.GetString("MSG1134"), this.Controls[ControlName], 2000);
                        return false;
                    }
                }
                catch (Exception Ex) { MessageBox.Show(Ex.Message); }
            return true;
        }


        /// <summary>
        /// Checks for email format to be correct
        /// </summary>
        /// <param name="Email">email to be checked </param>
        private bool IsValidEmail(string Email)
        {
            try
            {
                int at = Email.IndexOf('@');
                int dot = Email.LastIndexOf('.');
                if (at > 0 && dot > at && dot < Email.Length - 1) return true;
                return false;
            }
            catch (Exception) { return false; }
        }    


        /// <summary>
        /// Processes the Information
        /// </summary>
        private void ProcessInfo()
        {
            // Both SelectedItem reads are non-null only because VerifyDetails already required a
            // selection in each combo; the industry goes to the module as its display text, not
            // its index.
            Module.FillUserDetails(CompanyTextBox.Text,
                                   NameTextBox.Text,
                                   EmailTextBox.Text,
                                   PhoneTextBox.Text,
                                   CountryCombo.SelectedItem.ToString(),
                                   StateTextBox.Text,
                                   CityTextBox.Text,
                                   ZipTextBox.Text,
                                   StreetTextBox.Text,
                                   IndustryCombo.SelectedItem.ToString(),
                                   NewsletterCheckBox.Checked,
                                   string.Empty);
        }

        /// <summary>
        /// Finalizes the User input and set the back end software values accordingly
        /// </summary>
        /// <returns>true: if command should proceed to next stage, false: otherwise</returns>
        private bool Finalize()
        {
            // Module is updated only after every check passes, so a failed attempt leaves the
            // stored details untouched.
            if (VerifyDetails())
            {
                ProcessInfo();
                return true;
            }
            return false;
        }
        #endregion

    }
}
