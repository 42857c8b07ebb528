/*
 * Shows one contact as a small row: a name label and a second label holding either the phone
 * number or the e-mail address, chosen once when the control is built. Clicking the remove picture
 * hands the contact to the RemoveContactControl delegate so the owner can drop it from its list.
 * Hovering over the name shows it in full in a tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IxtaVex.Controls
{
    public class ContactControl : UserControl
    {
        public enum FieldToShowEnum { SMS, EMail};

        #region Private fields
        private ContactInformation _ContactInfo;
        private FieldToShowEnum FieldToShow;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ContactInfo">
        /// The contact to show
        /// </param>
        /// <param name="FieldToShow">
        /// Which field of the contact to show
        /// </param>
        public ContactControl(ContactInformation ContactInfo, FieldToShowEnum FieldToShow)
        {
            // The labels must exist before InitializeFields writes to them, and ContactInfo and
            // FieldToShow must be set before it reads them, so these four steps stay in this
            // order.
            InitializeComponent();
            this.ContactInfo = ContactInfo;
            this.FieldToShow = FieldToShow;
            InitializeFields();
        }

        #region Private methods

        /// <summary>
        /// Initializes the labels
        /// </summary>
        private void InitializeFields()
        {
            NameLabel.Text = ContactInfo.Name;
            FieldLabel.Text = GetField(); //gets the field chosen to show
        }

        /// <summary>
        /// Remove contact from list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemovePic_Click(object sender, EventArgs e)
        {
            // The owner must assign RemoveContactControl before the picture is clicked; with no
            // handler assigned, Invoke on the null delegate throws NullReferenceException.
            RemoveContactControl.Invoke(ContactInfo);
        }

        private string GetField()
        {
            // The labels are filled only at construction, so later changes to the contact are not
            // shown. A null value in the chosen field throws on ToString.
            switch (FieldToShow)
            { 
                case FieldToShowEnum.SMS:
                    return ContactInfo.PhoneNumber.ToString();
                case FieldToShowEnum.EMail:
                    return ContactInfo.Email.ToString();
                default:
                    throw new Exception("Invalid Field");
            }
        }

        private void NameLabel_MouseHover(object sender, EventArgs e)
        {
            // NameLabel uses AutoEllipsis, so a long name may be cut short; the tooltip shows the
            // full text for 3000 milliseconds.
            toolTip.Show(NameLabel.Text, NameLabel, 3000);
        }

        #endregion

        #region Public Properties
        public ContactInformation ContactInfo
        {
            get
            {
                return _ContactInfo;
            }
            private set
            {
                _ContactInfo = value;
            }
        }
        #endregion

        #region Events
        public RemoveContactControlDelegate RemoveContactControl;
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox ContactPic;
        private System.Windows.Forms.Label FieldLabel;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.PictureBox RemovePic;
        private System.Windows.Forms.ToolTip toolTip;

        protected override void Dispose(bool disposing)
        {
            // The tooltip was created with components as its container, so disposing components
            // releases it too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FieldLabel = new System.Windows.Forms.Label();
            this.NameLabel = new System.Windows.Forms.Label();
            this.RemovePic = new System.Windows.Forms.PictureBox();
            this.ContactPic = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.RemovePic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactPic)).BeginInit();
            this.SuspendLayout();
            // 
            // FieldLabel
            // 
            this.FieldLabel.AutoSize = true;
            this.FieldLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.FieldLabel.ForeColor = System.Drawing.Color.Gray;
            this.FieldLabel.Location = new System.Drawing.Point(57, 3);
            this.FieldLabel.Name = "FieldLabel";
            this.FieldLabel.Size = new System.Drawing.Size(41, 13);
            this.FieldLabel.TabIndex = 1;
            this.FieldLabel.Text = "label1";
            // 
            // NameLabel
            // 
            this.NameLabel.AutoEllipsis = true;
            this.NameLabel.AutoSize = true;
            this.NameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.NameLabel.Location = new System.Drawing.Point(57, 18);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(41, 13);
            this.NameLabel.TabIndex = 2;
            this.NameLabel.Text = "label2";
            this.NameLabel.MouseHover += new System.EventHandler(this.NameLabel_MouseHover);
            // 
            // RemovePic
            // 
            this.RemovePic.Image = global::IxtaVex.Properties.Resources.Remove;
            this.RemovePic.Location = new System.Drawing.Point(3, 6);
            this.RemovePic.Name = "RemovePic";
            this.RemovePic.Size = new System.Drawing.Size(21, 21);
            this.RemovePic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.RemovePic.TabIndex = 3;
            this.RemovePic.TabStop = false;
            this.RemovePic.Click += new System.EventHandler(this.RemovePic_Click);
            // 
            // ContactPic
            // 
            this.ContactPic.Image = global::IxtaVex.Properties.Resources.user;
            this.ContactPic.Location = new System.Drawing.Point(30, 6);
            this.ContactPic.Name = "ContactPic";
            this.ContactPic.Size = new System.Drawing.Size(21, 21);
            this.ContactPic.TabIndex = 0;
            this.ContactPic.TabStop = false;
            // 
            // ContactControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.RemovePic);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.FieldLabel);
            this.Controls.Add(this.ContactPic);
            this.Name = "ContactControl";
            this.Size = new System.Drawing.Size(221, 33);
            ((System.ComponentModel.ISupportInitialize)(this.RemovePic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
