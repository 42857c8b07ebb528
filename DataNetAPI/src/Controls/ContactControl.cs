using System;
using IxtaVex;
using System.Windows.Forms;
using System.Drawing;
using ContactInformation = IxtaVex.ContactInformation;

namespace DataNetAPI.Controls
{
    /// <summary>
    /// User control for contact information
    /// </summary>
    public partial class ContactControl : UserControl
    {
        /// <summary>
        /// Called when the remove button is clicked
        /// </summary>
        public RemoveContactControlDelegate RemoveContactControl;
        /// <summary>
        /// Contact information
        /// </summary>
        private ContactInformation _ContactInfo;
        /// <summary>
        /// Contact Information
        /// </summary>
        public ContactInformation ContactInfo 
        {
            get { return _ContactInfo; }
            private set { _ContactInfo = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ContactInfo">ContactInformation object</param>
        public ContactControl(ContactInformation ContactInfo)
        {
            // InitializeComponent creates the labels, so it must run before InitializeFields
            // writes to them.
            InitializeComponent();
            this.ContactInfo = ContactInfo;
            
            InitializeFields();
        }
        /// <summary>
        /// Initialize user control fields
        /// </summary>
        private void InitializeFields()
        {
            // ContactInfo and its PhoneNumber must be non-null, or filling the labels throws.
            NameLabel.Text = ((BaseContactInformation)ContactInfo).Name;
            PhoneLabel.Text = ContactInfo.PhoneNumber.ToString();
        }
        /// <summary>
        /// Contact array index label size changes
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">Event arguments</param>
        private void IDLabel_SizeChanged(object sender, EventArgs e)
        {
            // PhoneLabel auto-sizes to its text, so NameLabel is moved to sit 5 px right of it and
            // stretched to 5 px short of the control's edge. With PhoneLabel at X 57 and width 41,
            // NameLabel gets X 103 and width 221 - 103 - 5 = 113.
            int space = 5;
            NameLabel.Location = new Point(PhoneLabel.Location.X + PhoneLabel.Width + space, PhoneLabel.Location.Y);
            NameLabel.Size = new Size(this.Width - NameLabel.Location.X - space, this.Height);
        }

        /// <summary>
        /// Remove button - Delegate event
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">Event arguments</param>
        private void RemovePic_Click(object sender, EventArgs e)
        {
            // The owner must assign RemoveContactControl before the button is clicked. It receives
            // this control's ContactInfo so it can tell which contact to drop.
            RemoveContactControl(ContactInfo);
        }

        
    }
}
