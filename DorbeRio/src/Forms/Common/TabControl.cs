/*
 * Hosts setup pages in a WinForms tab control, wrapping each GenericSetupPage in its own TabPage
 * named after the page. Pages must match the control's ProtocolType. ValidateContent asks each
 * page in tab order and stops at the first failure. Leaving a tab is cancelled while its page
 * reports that it cannot lose focus, and the tab headers are owner-drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorbeRio.Settings;
using System.Drawing;
using DorbeRio.Forms.Common.Setup;

namespace DorbeRio.Forms.Common
{
    public class TabControl : System.Windows.Forms.TabControl
    {
        private ProtocolTypeEnum _ProtocolType;
        public ProtocolTypeEnum ProtocolType
        {
            get { return _ProtocolType; }
            set { _ProtocolType = value; }
        }

        /// <summary>
        /// Collects the setup pages from every tab in tab order; a tab that holds no
        /// GenericSetupPage adds nothing.
        /// </summary>
        public GenericSetupPage[] SetupPages
        {
            get
            {
                List<GenericSetupPage> tabPages = new List<GenericSetupPage>();
                // For each tab page
                foreach (TabPage page in this.Controls)
                {
                    // For each control in it
                    tabPages.AddRange(page.Controls.OfType<GenericSetupPage>().ToArray());
                }
                return tabPages.ToArray();
            }
        }

        public TabControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws when the page's protocol differs from this control's. The tab takes the page's
        /// Name so Show can find it by key, and its Tag keeps the page image.
        /// </summary>
        public void Add(GenericSetupPage SetupTabPage)
        {
            if (SetupTabPage.ProtocolType != this.ProtocolType)
                throw new Exception("Invalid Protocol Type");

            TabPage newTab = new TabPage();

            // Create a new tab page
            newTab.Name = SetupTabPage.Name;
            newTab.Text = " " + SetupTabPage.Text + "     ";
            newTab.Tag = SetupTabPage.Image;

            SetupTabPage.Dock = System.Windows.Forms.DockStyle.Fill;
            newTab.Controls.Add(SetupTabPage);

            TabPages.Add(newTab);

            this.Invalidate();
        }

        /// <summary>
        /// Gives each page its back-reference before adding it; if a page fails the protocol check,
        /// the pages added before it stay in place.
        /// </summary>
        public void AddRange(GenericSetupPage[] SetupTagPages)
        {
            foreach (var tagPage in SetupTagPages)
            {
                tagPage.SetupView = this;
                this.Add(tagPage);
            }
        }

        /// <summary>
        /// Checks wether the content of each of the tabs is valid
        /// </summary>
        /// <returns>True when no errors were found.</returns>
        public bool ValidateContent()
        {
            foreach (TabPage item in TabPages)
            {
                // Assumes the first control of every tab is the ISetupControl that Add put there;
                // returns true when there are no tabs.
                if (!((ISetupControl)item.Controls[0]).ValidateContent())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Shows a tab page selected.
        /// </summary>
        /// <param name="SetupTabPage"></param>
        public void Show(GenericSetupPage SetupTabPage)
        {
            SelectedTab = TabPages[SetupTabPage.Name];
        }

        /// <summary>
        /// Keeps the user on the current tab while its page refuses to lose focus.
        /// </summary>
        private void TabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            e.Cancel = !(e.TabPage.Controls[0] as GenericSetupPage).CanLoseFocus();
        }

        /// <summary>
        /// Fills the tab rectangle white when its state equals Selected, otherwise in the menu bar
        /// colour. It then centres the text without wrapping in the top 20 pixels. Any exception
        /// during drawing is swallowed.
        /// </summary>
        protected void SetupTabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                System.Drawing.Graphics g = e.Graphics;

                TabPage tabPage = TabPages[e.Index];

                string tabName = tabPage.Text;
                Rectangle rect, header;
                Rectangle image;

                rect = this.GetTabRect(e.Index);
                header = new Rectangle(rect.Location, new System.Drawing.Size(rect.Size.Width, 20));
                image = new Rectangle(rect.Location, new Size(16, 16));
                image.Offset(5, 0);


                using (Brush textBrush = new SolidBrush(System.Drawing.SystemColors.WindowText))
                {
                    Font verticalFont = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
                    StringFormat sf = new StringFormat();

                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;

                    var backColor = e.State == DrawItemState.Selected ? Color.White : SystemColors.MenuBar;
                    using (Brush b = new SolidBrush(backColor))
                    {
                        g.FillRectangle(b, rect);
                        g.DrawString(tabName, verticalFont, textBrush, header, new StringFormat(sf));
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Owner-draw mode is what makes DrawItem fire; headers are a fixed 130 by 18 pixels and
        /// can wrap onto several rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SetupTabControl
            // 
            this.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.ItemSize = new System.Drawing.Size(130, 18);
            this.Multiline = true;
            this.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.SetupTabControl_DrawItem);
            this.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.TabControl_Deselecting);
            this.ResumeLayout(false);

        }
    }
}
