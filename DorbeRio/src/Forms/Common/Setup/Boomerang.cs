/*
 * Settings page that edits a device's Boomerang e-mail report configuration: author, comment,
 * temperature unit, alarm-level display, time-zone offset and a list of recipient contacts.
 * Initialize must supply the device object before the page loads. Boomerang_Load then fills the
 * controls either from the device's general setup, when the feature is inactive, or from its
 * stored Boomerang settings. Contacts exist only as ContactControl children of
 * ContactInfoFlowLayout, and every add or remove there recomputes the remaining character budget
 * against BankSize. ValidateContent and CanLoseFocus compare the controls with the device values
 * through valueChanged and, when something differs, ask for a change reason through CFRActionInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IxtaVex.Devices;
using System.Security.Principal;
using IxtaVex.Controls;
using IxtaVex.Forms;
using IxtaVex;
using IxtaVex.Sensors;
using DorbeRio.Devices;
using IxtaVex.CFR;
using CFR;
using System.Drawing;

namespace DorbeRio.Forms.Common.Setup
    {
    /// <summary>
    /// BankSize is 0 in this class, so a derived page must override it before any contact fits
    /// within the budget.
    /// </summary>
    public class Boomerang:GenericSetupPage,ISetupControl
    {
        protected GroupBox SettingsGroup;
	    protected GroupBox ContactsGroup;
	    protected Button AddButton;
	    protected Label CustomEmailLabel;
	    protected TextBox CustomEmailTextBox;
	    protected Button AddContactsButton;
	    protected FlowLayoutPanel ContactInfoFlowLayout;
        protected CheckBox IncludeBoomerangCheckBox;
        protected Panel SettingsPanel;
        protected Label GeneratedByLabel;
        protected Label CommentLabel;
        protected RadioButton FRadioButton;
        protected RadioButton CRadioButton;
        protected Label label1;
        protected TextBox CommentTextBox;
        private CheckBox PredefinedTimeZoneCheckBox;
        private Label label3;
        private Label label2;
        /// <summary>
        /// The designer limits the value to -12..+12 hours, while the device stores the same offset
        /// shifted up by 12.
        /// </summary>
        private NumericUpDown TimeZoneNumeric;
        private CheckBox DisplayAlarmLevelsCheckBox;
        /// <summary>
        /// Shows BankSize minus the characters used by the listed contacts, in red when the result
        /// is negative.
        /// </summary>
        private Label availableCharsLabel;
        private Label label4;
	    protected TextBox AuthorTextBox;
        /// <summary>
        /// Its Active flag is set in CanLoseFocus to record whether the page differs from the
        /// device; it is also used to prompt for a change reason.
        /// </summary>
        public ActionInformation CFRActionInfo;
	
	    /// <summary>
	    /// Builds the controls from resources. IncludeBoomerangCheckBox is wired to its handler
	    /// before it is forced checked and disabled, so setting Checked raises CheckedChanged and
	    /// enables the settings and contacts areas, and the user cannot turn the feature off here.
	    /// ControlAdded and ControlRemoved on the flow layout both route to OnControlCountChanged,
	    /// which keeps the character count current.
	    /// </summary>
	    protected void InitializeComponent()
	    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Boomerang));
            this.SettingsGroup = new System.Windows.Forms.GroupBox();
            this.SettingsPanel = new System.Windows.Forms.Panel();
            this.DisplayAlarmLevelsCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TimeZoneNumeric = new System.Windows.Forms.NumericUpDown();
            this.PredefinedTimeZoneCheckBox = new System.Windows.Forms.CheckBox();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.AuthorTextBox = new System.Windows.Forms.TextBox();
            this.GeneratedByLabel = new System.Windows.Forms.Label();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.FRadioButton = new System.Windows.Forms.RadioButton();
            this.CRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.IncludeBoomerangCheckBox = new System.Windows.Forms.CheckBox();
            this.ContactsGroup = new System.Windows.Forms.GroupBox();
            this.availableCharsLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.AddButton = new System.Windows.Forms.Button();
            this.CustomEmailLabel = new System.Windows.Forms.Label();
            this.CustomEmailTextBox = new System.Windows.Forms.TextBox();
            this.AddContactsButton = new System.Windows.Forms.Button();
            this.ContactInfoFlowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.SettingsGroup.SuspendLayout();
            this.SettingsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeZoneNumeric)).BeginInit();
            this.ContactsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // SettingsGroup
            // 
            this.SettingsGroup.Controls.Add(this.SettingsPanel);
            this.SettingsGroup.Controls.Add(this.IncludeBoomerangCheckBox);
            resources.ApplyResources(this.SettingsGroup, "SettingsGroup");
            this.SettingsGroup.Name = "SettingsGroup";
            this.SettingsGroup.TabStop = false;
            // 
            // SettingsPanel
            // 
            this.SettingsPanel.Controls.Add(this.DisplayAlarmLevelsCheckBox);
            this.SettingsPanel.Controls.Add(this.label3);
            this.SettingsPanel.Controls.Add(this.label2);
            this.SettingsPanel.Controls.Add(this.TimeZoneNumeric);
            this.SettingsPanel.Controls.Add(this.PredefinedTimeZoneCheckBox);
            this.SettingsPanel.Controls.Add(this.CommentTextBox);
            this.SettingsPanel.Controls.Add(this.AuthorTextBox);
            this.SettingsPanel.Controls.Add(this.GeneratedByLabel);
            this.SettingsPanel.Controls.Add(this.CommentLabel);
            this.SettingsPanel.Controls.Add(this.FRadioButton);
            this.SettingsPanel.Controls.Add(this.CRadioButton);
            this.SettingsPanel.Controls.Add(this.label1);
            resources.ApplyResources(this.SettingsPanel, "SettingsPanel");
            this.SettingsPanel.Name = "SettingsPanel";
            // 
            // DisplayAlarmLevelsCheckBox
            // 
            resources.ApplyResources(this.DisplayAlarmLevelsCheckBox, "DisplayAlarmLevelsCheckBox");
            this.DisplayAlarmLevelsCheckBox.Name = "DisplayAlarmLevelsCheckBox";
            this.DisplayAlarmLevelsCheckBox.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // TimeZoneNumeric
            // 
            resources.ApplyResources(this.TimeZoneNumeric, "TimeZoneNumeric");
            this.TimeZoneNumeric.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.TimeZoneNumeric.Minimum = new decimal(new int[] {
            12,
            0,
            0,
            -2147483648});
            this.TimeZoneNumeric.Name = "TimeZoneNumeric";
            // 
            // PredefinedTimeZoneCheckBox
            // 
            resources.ApplyResources(this.PredefinedTimeZoneCheckBox, "PredefinedTimeZoneCheckBox");
            this.PredefinedTimeZoneCheckBox.Name = "PredefinedTimeZoneCheckBox";
            this.PredefinedTimeZoneCheckBox.UseVisualStyleBackColor = true;
            this.PredefinedTimeZoneCheckBox.CheckedChanged += new System.EventHandler(this.PredefinedTimeZoneCheckBox_CheckedChanged);
            // 
            // CommentTextBox
            // 
            resources.ApplyResources(this.CommentTextBox, "CommentTextBox");
            this.CommentTextBox.Name = "CommentTextBox";
            // 
            // AuthorTextBox
            // 
            resources.ApplyResources(this.AuthorTextBox, "AuthorTextBox");
            this.AuthorTextBox.Name = "AuthorTextBox";
            // 
            // GeneratedByLabel
            // 
            resources.ApplyResources(this.GeneratedByLabel, "GeneratedByLabel");
            this.GeneratedByLabel.Name = "GeneratedByLabel";
            // 
            // CommentLabel
            // 
            resources.ApplyResources(this.CommentLabel, "CommentLabel");
            this.CommentLabel.Name = "CommentLabel";
            // 
            // FRadioButton
            // 
            resources.ApplyResources(this.FRadioButton, "FRadioButton");
            this.FRadioButton.Name = "FRadioButton";
            this.FRadioButton.TabStop = true;
            this.FRadioButton.UseVisualStyleBackColor = true;
            // 
            // CRadioButton
            // 
            resources.ApplyResources(this.CRadioButton, "CRadioButton");
            this.CRadioButton.Name = "CRadioButton";
            this.CRadioButton.TabStop = true;
            this.CRadioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // IncludeBoomerangCheckBox
            // 
            resources.ApplyResources(this.IncludeBoomerangCheckBox, "IncludeBoomerangCheckBox");
            this.IncludeBoomerangCheckBox.Name = "IncludeBoomerangCheckBox";
            this.IncludeBoomerangCheckBox.UseVisualStyleBackColor = true;
            this.IncludeBoomerangCheckBox.CheckedChanged += new System.EventHandler(this.IncludeBoomerangCheckBox_CheckedChanged);
            IncludeBoomerangCheckBox.Enabled = false;
            IncludeBoomerangCheckBox.Checked = true;
            // 
            // ContactsGroup
            // 
            this.ContactsGroup.Controls.Add(this.availableCharsLabel);
            this.ContactsGroup.Controls.Add(this.label4);
            this.ContactsGroup.Controls.Add(this.AddButton);
            this.ContactsGroup.Controls.Add(this.CustomEmailLabel);
            this.ContactsGroup.Controls.Add(this.CustomEmailTextBox);
            this.ContactsGroup.Controls.Add(this.AddContactsButton);
            this.ContactsGroup.Controls.Add(this.ContactInfoFlowLayout);
            resources.ApplyResources(this.ContactsGroup, "ContactsGroup");
            this.ContactsGroup.Name = "ContactsGroup";
            this.ContactsGroup.TabStop = false;
            // 
            // availableCharsLabel
            // 
            resources.ApplyResources(this.availableCharsLabel, "availableCharsLabel");
            this.availableCharsLabel.Name = "availableCharsLabel";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // AddButton
            // 
            resources.ApplyResources(this.AddButton, "AddButton");

            AddButton.FlatAppearance.BorderSize = 0;
            AddButton.Image = DorbeRio.Properties.Resources.add;
            this.AddButton.Name = "AddButton";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // CustomEmailLabel
            // 
            resources.ApplyResources(this.CustomEmailLabel, "CustomEmailLabel");
            this.CustomEmailLabel.Name = "CustomEmailLabel";
            // 
            // CustomEmailTextBox
            // 
            resources.ApplyResources(this.CustomEmailTextBox, "CustomEmailTextBox");
            this.CustomEmailTextBox.Name = "CustomEmailTextBox";
            this.CustomEmailTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CustomEmailTextBox_KeyDown);
            // 
            // AddContactsButton
            // 
            resources.ApplyResources(this.AddContactsButton, "AddContactsButton");
            this.AddContactsButton.Name = "AddContactsButton";
            this.AddContactsButton.UseVisualStyleBackColor = true;
            this.AddContactsButton.Click += new System.EventHandler(this.AddContactsButton_Click);
            // 
            // ContactInfoFlowLayout
            // 
            resources.ApplyResources(this.ContactInfoFlowLayout, "ContactInfoFlowLayout");
            this.ContactInfoFlowLayout.Name = "ContactInfoFlowLayout";
            this.ContactInfoFlowLayout.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.OnControlCountChanged);
            this.ContactInfoFlowLayout.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.OnControlCountChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ContactsGroup);
            this.Controls.Add(this.SettingsGroup);
            this.Name = "Boomerang";
            this.Load += new System.EventHandler(this.Boomerang_Load);
            this.SettingsGroup.ResumeLayout(false);
            this.SettingsGroup.PerformLayout();
            this.SettingsPanel.ResumeLayout(false);
            this.SettingsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TimeZoneNumeric)).EndInit();
            this.ContactsGroup.ResumeLayout(false);
            this.ContactsGroup.PerformLayout();
            this.ResumeLayout(false);

	      }
	
	      protected void IncludeBoomerangCheckBox_CheckedChanged(object sender, EventArgs e)
	      {
		      ToggleEnabled(IncludeBoomerangCheckBox.Checked);
	      }
	
	      private void PredefinedTimeZoneCheckBox_CheckedChanged(object sender, EventArgs e)
	      {
		      // Checking the box makes the offset editable; unchecking it disables the numeric.
		      TimeZoneNumeric.Enabled = PredefinedTimeZoneCheckBox.Checked;
	      }
	
	      private void OnControlCountChanged(object sender, ControlEventArgs e)
	      {
		      // Fires for both additions and removals, including those made by UpdateContactList
		      // and RemoveContactControl.
		      updateCharCount();
	      }

        #region +++ Properties +++

        /// <summary>
        /// Stays at its default false until updateCharCount has run; ValidateContent refuses to
        /// pass while it is false.
        /// </summary>
        private bool bankSizeValid { get; set; }
	      /// <summary>
	      /// Character budget shared by all contact addresses; with the base value of 0, any
	      /// contact overflows it.
	      /// </summary>
	      protected virtual UInt16 BankSize { get { return 0; } }

        /// <summary>
        /// Returns the collection displayed in the Contacts Flow Layout
        /// </summary>
	      public SList<ContactInformation> ContactInfos
	      {
		      get
		      {
			      // Rebuilt from the flow layout on every access. The Cast throws if any child is
			      // not a ContactControl, so only ContactControls may be added there.
			      SList<ContactInformation> ret = new SList<ContactInformation>(
			      ContactInfoFlowLayout.Controls.Cast<ContactControl>().Select(control => control.ContactInfo).ToArray());
			      return ret;
		      }
	      }

        /// <summary>
        /// Gets or sets whether Boomerang in the device is active or not. 
        /// </summary>
        public bool BoomerangActive
        {
            get
            {
                return this.IncludeBoomerangCheckBox.Checked;
            }
            set
            {
                this.IncludeBoomerangCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the device setting of Author. 
        /// </summary>
        public string Author
        {
            get
            {
                return this.AuthorTextBox.Text;
            }
            set
            {
                this.AuthorTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the device setting of Comments
        /// </summary>
        public string Comment
        {
            get
            {
                return this.CommentTextBox.Text;
            }
            set
            {
                this.CommentTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets if the Boomerang should display fahrenheit temperatures in the emailed reports.
        /// </summary>
        public bool Fahrenheit
        {
            // The C and F radio buttons share SettingsPanel, so checking one clears the other.
            // Setting this to false on its own leaves neither button checked.
            get
            {
                return this.FRadioButton.Checked;
            }
            set
            {
                this.FRadioButton.Checked = value;
            }
        }

        /// <summary>
        /// Gets or Sets if the device has to use a predefined(server/default) timezone or use a user defined one
        /// </summary>
        public bool PredefinedTimeZoneEnabled
        {
            get
            {
                return this.PredefinedTimeZoneCheckBox.Checked;
            }
            set
            {
                this.PredefinedTimeZoneCheckBox.Checked = value;
            }
        }

        public bool DisplayAlarmLevels
        {
            get
            {
                return this.DisplayAlarmLevelsCheckBox.Checked;
            }
            set
            {
                this.DisplayAlarmLevelsCheckBox.Checked = value;
            }
        }
	
	      /// <summary>
	      /// Gets or Sets the time zone to be used when using the user specified one.
	      /// </summary>
	      public int UTC
	      {
		      get
		      {
			      // Truncates the decimal to whole hours.
			      return (int)TimeZoneNumeric.Value;
		      }
		      set
		      {
			      // NumericUpDown throws ArgumentOutOfRangeException for values outside -12..+12,
			      // which is why callers wrap this in try/catch.
			      TimeZoneNumeric.Value = (decimal)value;
		      }
	      }

        /// <summary>
        /// Tests if the Boomerang emailing configuration was updated. Used by the CFR framework.
        /// </summary>
	      protected bool valueChanged
	      {
		      get
		      {
			      // Reads the contact list from the device object each time this is evaluated.
			      ContactInformation[] contactlist = deviceInfo.OpCodes.GetBoomerang.GetEmailContacts().ToArray();
			      // True when both the device and the page have the feature off; nothing else is
			      // compared, and the page counts as unchanged.
			      bool retValue = deviceInfo.OpCodes.Setup.BoomerangActive == BoomerangActive
				      && !BoomerangActive;

			      if (!retValue)
			      {
				      // Otherwise the page is unchanged only if every field matches the device's
				      // Boomerang settings, with the e-mail lists compared by CompareEmailList.
				      retValue = deviceInfo.OpCodes.Setup.BoomerangActive == BoomerangActive
					      && ContactInformation.CompareEmailList(contactlist, ContactInfos.ToArray())
					      && CRadioButton.Checked == deviceInfo.OpCodes.GetBoomerang.ShowTemperatureInCelsius
					      && FRadioButton.Checked == !deviceInfo.OpCodes.GetBoomerang.ShowTemperatureInCelsius
					      && Comment == deviceInfo.OpCodes.GetBoomerang.Comment
					      && Author == deviceInfo.OpCodes.GetBoomerang.Author
					      && DisplayAlarmLevels == deviceInfo.OpCodes.GetBoomerang.DisplayAlarmLevels
					      && PredefinedTimeZoneEnabled == deviceInfo.OpCodes.GetBoomerang.PredefinedTimeZone;
                  
				      try
				      {
					      // The device offset is stored shifted by 12, so a stored 14 matches a
					      // page value of +2. If this throws, the result of the other comparisons
					      // stands.
					      retValue &= this.UTC == deviceInfo.OpCodes.GetBoomerang.UTC - 12;
				      }
                  catch
                  {
                      
                  }
			      }

			      // Inverted so that true means the page differs from the device.
			      return !retValue;
		      }
	      }

	      #endregion

        #region +++ Methods +++

	      public Boomerang()
		      : base()
	      {
		      InitializeComponent();
            this.Image = null;
            Text = Settings.SettingsFile.BaseSettings.GetString("MSG1362");
              CFRActionInfo = new ActionInformation(ParentForm, DataBaseActions.ActionModifiedBoomerangSetup);
	      }
	
	      /// <summary>
	      /// Sets the device information object on the page to use when saving and reading the configuration.
	      /// Used by the base class.
	      /// </summary>
	      /// <param name="deviceInfo">The current device information</param>
	      public override void Initialize(MicroXDevice deviceInfo)
	      {
		      // Must run before Load, because LoadBoomerangPage does nothing while deviceInfo is
		      // null.
		      this.deviceInfo = deviceInfo;
	      }
	
	      public bool ValidateContent()
	      {
		      // These checks apply only while the feature is included. Either failure brings this
		      // page forward and shows a tooltip for 2000 ms on the offending control.
		      if (IncludeBoomerangCheckBox.Checked)
		      {
			      if (Author == string.Empty)
			      {
				      SetupView.Show(this);
				      ToolTipInfo.Show(Settings.SettingsFile.BaseSettings.GetString("MSG1363"), (IWin32Window)AuthorTextBox, 2000);
				      return false;
			      }
			      // Also false when updateCharCount has never run.
			      if (bankSizeValid == false)
			      {
				      SetupView.Show(this);
				      ToolTipInfo.Show(Settings.SettingsFile.BaseSettings.GetString("MSG1908"), (IWin32Window)ContactInfoFlowLayout, 2000);
				      return false;
			      }
		      }

		      // This final step may open the change-reason prompt.
		      return CanLoseFocus();
	      }

        /// <summary>
        /// Used by the CFR framework to accept or decline the page to be closed.
        /// </summary>
        /// <returns>bool</returns>
	      public override bool CanLoseFocus()
	      {
		      // Stores whether anything changed in CFRActionInfo.Active. With no change the page
		      // may close at once; otherwise AskForReason decides.
		      return !(CFRActionInfo.Active = valueChanged) || CFRActionInfo.AskForReason(this.Text);
	      }

		      #endregion

	      #region +++ Control Events +++

        /// <summary>
        /// Event handler for the page load.
        /// </summary>
	      protected void Boomerang_Load(object sender, EventArgs e)
	      {
            LoadBoomerangPage();
	      }

        /// <summary>
        /// Helper functionality for setting the Available characters field at the right bottom
        /// </summary>
	      private void updateCharCount()
	      {
		      // Each address costs its length plus one. With BankSize 122, addresses of 20 and 30
		      // characters leave 122 - 52 = 70.
		      int count = 0;
		      foreach (ContactInformation contactInfo in ContactInfos)
		      {
			      count += contactInfo.Email.Length + 1;
		      }
		      int available = BankSize - count;
		      // Zero remaining is still valid, while -1 turns the label red and blocks
		      // ValidateContent.
		      bankSizeValid = available >= 0;

		      availableCharsLabel.ForeColor = bankSizeValid ? Color.Black : Color.Red;
		      availableCharsLabel.Text = available.ToString();
	      }

        /// <summary>
        /// Controller code for the Contact select functionality and displaying in the flowlayout.
        /// </summary>
	      protected void AddContactsButton_Click(object sender, EventArgs e)
	      {
            /// 
            /// Create a dialog to have the user choose some contacts or groups.
            /// 
		      try
		      {
			      /// Shows the SelectContacts dialog. 
			      SelectContactsForm form = new SelectContactsForm(Settings.SettingsFile.BaseSettings.ContactsInfoList);
			      /// If the user has chosen OK, then, get the selected item and/or
			      /// the collection of selected items.
			      if (form.ShowDialog() == DialogResult.OK)
			      {
				      SList<ContactInformation> Contacts = new SList<ContactInformation>();
				      // Only contacts whose ValidEmail is true are kept, and UpdateContactList
				      // skips those already shown. Any exception from the dialog or the list is
				      // swallowed.
				      var contacts = form.NonBaseContactGroupList.Cast<ContactInformation>()
					      .Where(contactinfo => contactinfo.ValidEmail);
				      if (contacts != null)
				      {
					      Contacts.AddRange(contacts);
				      }
				      // A limit of 0 means no limit on the number of contacts.
				      UpdateContactList(Contacts.ToArray(), 0);
			      }
		      }
		      catch (Exception)
		      {
		      }		
	      }

        /// <summary>
        /// Event handler to trigger to the Custom entry of a single Email ID in the device
        /// </summary>
	      private void AddButton_Click(object sender, EventArgs e)
	      {
		      AddCustomMail();
	      }

	      private void CustomEmailTextBox_KeyDown(object sender, KeyEventArgs e)
	      {
		      // Pressing Enter in the address box acts like AddButton.
		      if (e.KeyCode == Keys.Return)
		      {
			      AddCustomMail();
		      }
	      }

        #endregion

        #region +++ Helper Functions +++

	      private void AddCustomMail()
	      {
		      ContactInformation ci = new ContactInformation();
		      ci.Email = CustomEmailTextBox.Text;
		      if (ci.ValidEmail)
		      {
			      // The text before the first '@' becomes the display name. ValidEmail must
			      // guarantee an '@', since an IndexOf result of -1 would make Substring throw.
			      ci.Name = ci.Email.Substring(0, ci.Email.IndexOf('@'));
			      UpdateContactList(new ContactInformation[] { ci }, 0);
		      }
		      else
		      {
			      ToolTipInfo.Show(Settings.SettingsFile.BaseSettings.GetString("MSG1367"), (IWin32Window)CustomEmailTextBox, 2000);
		      }
		      // The box is cleared whether or not the address was accepted.
		      CustomEmailTextBox.Text = string.Empty;
	      }

	      protected void ToggleEnabled(bool Enabled)
	      {
		      // The settings panel and the contacts group are enabled or disabled together.
		      SettingsPanel.Enabled = ContactsGroup.Enabled = Enabled;
	      }

        public void LoadBoomerangPage()
        {
            if (deviceInfo == null)
                return;

            // With unsupported firmware, both groups are hidden and a message naming the minimum
            // firmware fills the page; the method then stops and the other controls stay unloaded.
            if (!deviceInfo.FWSupportsBoomerang)
            {
                SettingsGroup.Visible = ContactsGroup.Visible = false;
                Label labelNotSupported = new Label();
                labelNotSupported.ForeColor = Color.DimGray;
                labelNotSupported.AutoSize = false;
                labelNotSupported.Font = new Font(labelNotSupported.Font.FontFamily, 12F);
                labelNotSupported.TextAlign = ContentAlignment.MiddleCenter;
                labelNotSupported.Dock = DockStyle.Fill;
                labelNotSupported.Text = Settings.SettingsFile.BaseSettings.GetString("MSG1365") + deviceInfo.MinimumFirmwareForBoomerang.ToString() + Settings.SettingsFile.BaseSettings.GetString("MSG1366");
                this.Controls.Add(labelNotSupported);
                labelNotSupported.BringToFront();
                return;
            }
            
            SettingsGroup.Visible = ContactsGroup.Visible = true;
            CRadioButton.Text = SensorInformation.Celsius;
            FRadioButton.Text = SensorInformation.Fahrenheit;
            // Forced on here, as in the designer, so the feature is always included once the page
            // loads.
            IncludeBoomerangCheckBox.Checked = true;

            // When the feature is not yet active on the device, the page starts from the device's
            // general comment and unit, uses the current Windows account name as author, and turns
            // alarm levels off.
            if (!deviceInfo.BoomerangActive)
            {
                Author = WindowsIdentity.GetCurrent().Name;
                Comment = deviceInfo.Comment;
                CRadioButton.Checked = deviceInfo.ShowTemperatureInCelsius;
                FRadioButton.Checked = !deviceInfo.ShowTemperatureInCelsius;
                DisplayAlarmLevelsCheckBox.Checked = false;
                try
                {
                    // Uses the same shift of 12 as valueChanged; an out-of-range device value
                    // leaves the numeric unchanged.
                    this.UTC = deviceInfo.UTC - 12;
                }
                catch
                {
                }
            }
            else
            {
                // For an existing setup, contacts are matched against the saved address book
                // before display, and then each field is copied from the Boomerang settings.
                MatchContactListAgainstExistingRecords(deviceInfo.OpCodes.GetBoomerang.GetEmailContacts().ToArray());
                CRadioButton.Checked = deviceInfo.OpCodes.GetBoomerang.ShowTemperatureInCelsius;
                FRadioButton.Checked = !deviceInfo.OpCodes.GetBoomerang.ShowTemperatureInCelsius;
                PredefinedTimeZoneEnabled = deviceInfo.OpCodes.GetBoomerang.PredefinedTimeZone;
                Comment = deviceInfo.OpCodes.GetBoomerang.Comment;
                Author = deviceInfo.OpCodes.GetBoomerang.Author;
                DisplayAlarmLevelsCheckBox.Checked = deviceInfo.OpCodes.GetBoomerang.DisplayAlarmLevels;
                try
                {
                    this.UTC = deviceInfo.OpCodes.GetBoomerang.UTC - 12;
                }
                catch
                {
                }
            }
            
            ToggleEnabled(IncludeBoomerangCheckBox.Checked);

            // Runs even with no contacts, so the label and bankSizeValid reflect the empty list.
            updateCharCount();
	      }

	      /// <summary>
	      /// Matches the Contact List Read from the device against Contacts saved in the server.
	      /// Any Contacts not found in the server will be Inserted into the UI list.
	      /// </summary>
	      /// <param name="Contacts">Contact list read from the device</param>
	      public void MatchContactListAgainstExistingRecords(ContactInformation[] Contacts)
	      {
		      List<BaseContactInformation> contactList = new List<BaseContactInformation>();
		      foreach (ContactInformation Contact in Contacts)
		      {
			      // Stored contacts with the same address replace the device entry, so their saved
			      // details are shown. If several stored contacts match, all are added, and
			      // UpdateContactList then drops repeats.
			      BaseContactInformation[] list = Settings.SettingsFile.BaseSettings.ContactsInfoList.Cast<ContactInformation>().Where(contact => contact.Email == Contact.Email).Select(contact => contact).ToArray();
			      if (list.Length == 0)
			      {
				      contactList.Add(Contact);
			      }
			      else
			      {
				      contactList.AddRange(list);
			      }
		      }

		      UpdateContactList(contactList.ToArray(), 0);
	      }

	      /// <summary>
	      /// Given a list of contacts, it optionally checks if the number of contacts exceeds the limit and arbitrarily trims the list.
	      /// </summary>
	      /// <param name="Contacts">Array of contact informations to be displayed in the Flowlayout</param>
	      /// <param name="MaxContacts">Max contacts required</param>
	      public void UpdateContactList(BaseContactInformation[] Contacts, int MaxContacts)
	      {
		      // Each element is cast to ContactInformation, so an element of any other
		      // BaseContactInformation type throws.
		      foreach (ContactInformation contactInfo in Contacts)
		      {
			      // A contact is skipped when ContainsEmail finds its address among those already
			      // shown.
			      if (!ContactInformation.ContainsEmail(contactInfo, ContactInfos.ToArray()))
			      {
				      // A MaxContacts of 0 means unlimited. Once the limit is reached, a message
				      // is shown and the remaining contacts are not processed.
				      if (MaxContacts == 0 || ContactInfoFlowLayout.Controls.Count < MaxContacts)
				      {
					      ContactControl contactControl =
						      new ContactControl(contactInfo, ContactControl.FieldToShowEnum.EMail);
					      // Each control calls back here to remove itself.
					      contactControl.RemoveContactControl = RemoveContactControl;
					      ContactInfoFlowLayout.Controls.Add(contactControl);
				      }
				      else
				      {
					      MessageBox.Show(
						      Settings.SettingsFile.BaseSettings.GetString("MSG1368") + MaxContacts +
						      Settings.SettingsFile.BaseSettings.GetString("MSG1369"));
					      return;
				      }
			      }
		      }
	      }


	      public void RemoveContactControl(ContactInformation ContactInfo)
	      {
		      ContactControl contactControlToRemove = null;
		      foreach (ContactControl contactControl in ContactInfoFlowLayout.Controls)
		      {
			      // If several controls match, the last one found is removed. The removal fires
			      // ControlRemoved, which updates the character count.
			      if (contactControl.ContactInfo == ContactInfo)
			      {
				      contactControlToRemove = contactControl;
			      }
		      }

		      if (contactControlToRemove != null)
		      {
			      ContactInfoFlowLayout.Controls.Remove(contactControlToRemove);
		      }
	      }
        #endregion
    }
    }
