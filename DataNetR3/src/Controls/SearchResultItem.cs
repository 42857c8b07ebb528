using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxtaVex.SearchEngine;
using IxtaVex.Devices;
using DataNetR3.Dialogs;

namespace DataNetR3.Controls
{
    ///<summary>Individual search results display control.</summary>
    public partial class SearchResultItem : UserControl
    {
        ///<summary>Size of additional free space at bottom of control to make buttons at the root level stand out.</summary>
        private const int FlowLayoutControlBufferZone = 29;

        ///<summary>Mouse Over color and attributes.</summary>
        private static readonly Color MouseOverColor = Color.LightBlue;

        ///<summary>Default (inactive) color and attributes.</summary>
        private static readonly Color InactiveColor = Color.Transparent;

        ///<summary>Reference to the device that is the parent of the item being displayed.</summary>
        private GenericDevice _Device;

        ///<summary>Control to bubble up Size Change on delegate invokation.</summary>
        private static OnTotalSizeChangedDelegate OnTotalSizeChanged;

        ///<summary>Areas of the parent control that are being highlighted.</summary>
        private List<Rectangle> HighlightedAreas = new List<Rectangle>();

        ///<summary>Reference to the SearchResults Dialog that container this control.</summary>
        private readonly SearchResults SearchParent;

        ///<summary>Text for the Searchilluminated in Result Text.</summary>
        private string _FoundText = string.Empty;

        /// <summary>Blocker for adding searchResults from multiple threads.</summary>
        private object SubitemLock = new object();

        ///<summary>Setter/Getter for this control's Title.</summary>
        public string Title
        {
            get { return TitleBox.Text; }
            set { TitleBox.Text = value; }
        }

        ///<summary>Gets the FoundText (Text Location in Search Results).</summary>
        public string FoundText
        {
            get { return _FoundText; }
            set { _FoundText = value; }
        }

        ///<summary>Setter/Getter for this control's device.</summary>
        public GenericDevice Device
        {
            get { return _Device; }
            set { _Device = value; }
        }

        ///<summary>Setter/Getter for this control's image.</summary>
        public Image Image
        {
            get { return ImageBox.Image; }
            set { ImageBox.Image = value; }
        }

        public SearchResultItem()
        {
            InitializeComponent();
        }

        public SearchResultItem(SearchResult Result, bool CaptionItem, SearchResults SearchParent)
            : this()
        {
            this.SearchParent = SearchParent;
            SetResult(Result, CaptionItem);
        }

        ///<summary>Initializes the control's bubble up OnTotalSizeChanged delegate.</summary>
        ///<param name="OnTotalSizeChangedHandler">Handler to previously created delegate.</param>
        public static void InitializeOnTotalSizeChanged(OnTotalSizeChangedDelegate OnTotalSizeChangedHandler)
        {
            OnTotalSizeChanged = OnTotalSizeChangedHandler;
        }

        /// <summary>
        /// Polled every 50 ms while enabled, because a child control under the cursor can make the
        /// item miss its own MouseLeave; the timer switches itself off once the cursor leaves, so
        /// it only runs while hovering.
        /// </summary>
        private void MouseTimer_Tick(object sender, EventArgs e)
        {
            // DisplayRectangle is in client coordinates and MousePosition in screen coordinates,
            // so the rectangle is converted before the test.
            if (RectangleToScreen(DisplayRectangle).Contains(MousePosition))
            {
                BackColor = MouseOverColor;
            }
            else
            {
                BackColor = InactiveColor;
                MouseTimer.Enabled = false;
            }
        }

        private void SearchResultItem_MouseEnter(object sender, EventArgs e)
        {
            // Entering only starts polling; the tick handler sets the colour, so the highlight may
            // show up to one interval late.
            MouseTimer.Enabled = true;
        }

        /// <summary>
        /// Also wired to ControlRemoved, so the item grows and shrinks with its subitems.
        /// </summary>
        private void SubitemsFlowLayoutPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            // The panel is first sized to fit its children, then the item is made that height plus
            // the buffer zone; for example a 120 px panel gives a 149 px item.
            SubitemsFlowLayoutPanel.Size = SubitemsFlowLayoutPanel.PreferredSize;
            Size = new Size(Width, (SubitemsFlowLayoutPanel.Size.Height + FlowLayoutControlBufferZone));

            // The delegate is static, shared by every item; if InitializeOnTotalSizeChanged has
            // not been called, resizing stays local.
            if (OnTotalSizeChanged != null)
            {
                OnTotalSizeChanged(sender, e);
            }
        }

        /// <summary>
        /// Also wired to the title, image and subitem panel, so a click anywhere on the item blinks
        /// the device; results without a device do nothing.
        /// </summary>
        private void SearchResultItem_Click(object sender, EventArgs e)
        {
            if (Device != null)
            {
                Device.Blink();
            }
        }

        ///<summary>Set the control's search result.</summary>
        ///<param name="Result">SearchResult that this control should display.</param>
        /// <param name="CaptionItem">Whether or not the item is a captioned item.</param>
        public void SetResult(SearchResult Result, bool CaptionItem)
        {
            Name         = Result.Name;
            Device       = Result.Device;
            Title        = Result.Title;

            // A caption item adds no subitem of its own and relies on a subitem already being at
            // index 0.
            if (!CaptionItem)
            {
                AddReplaceSubitem(Result);
            }
            else
            {
                AddCaption(Result);
            }

            FoundText   = Result.FoundText;

            //These will be null if results come from another computer
            if (Device != null && Device.DeviceIconBox != null)
            {
                Image = Device.DeviceIconBox.Image;
                ContextMenuStrip = ImageBox.ContextMenuStrip = TitleBox.ContextMenuStrip = SubitemsFlowLayoutPanel.ContextMenuStrip = Device.DeviceIconBox.ContextMenuStrip;
                string key = "DeviceSource " + Device.SerialNumber;
                // All four parts share one tag holding the serial number, so whichever part is hit
                // is tied to the same device.
                Tag = ImageBox.Tag = TitleBox.Tag = SubitemsFlowLayoutPanel.Tag = key;
            }
        }

        ///<summary>Remove all children that don't match the passed search string.</summary>
        ///<param name="SearchString">Key to search.</param>
        ///<returns>True if any items still remain.</returns>
        public bool Sift(string SearchString)
        {
            lock (SubitemLock)
            {
                // The index only advances when nothing is removed, because RemoveAt shifts the
                // next control into the current slot; the loop also stops early if the search is
                // being cancelled.
                for (int ItemIndex = 0; ItemIndex < SubitemsFlowLayoutPanel.Controls.Count && !SearchParent.CancellationPending; )
                {
                    if (!((SearchResultSubitem) SubitemsFlowLayoutPanel.Controls[ItemIndex]).Matches(SearchString))
                    {
                        SubitemsFlowLayoutPanel.Controls.RemoveAt(ItemIndex);
                    }
                    else
                    {
                        ItemIndex++;
                    }
                }
            }

            // Counted outside the lock, and after a cancel this may include subitems that were
            // never checked.
            return SubitemsFlowLayoutPanel.Controls.Count > 0;
        }

        ///<summary>Add a subitem. If similar to existing subitem, replace it to prevent duplication.</summary>
        ///<param name="Result">Result to add.</param>
        public void AddReplaceSubitem(SearchResult Result)
        {
            bool replaced = false;

            // Matching uses the subitem's Equals against a SearchResult; the first match absorbs
            // the result and the loop stops.
            foreach (SearchResultSubitem Subitem in SubitemsFlowLayoutPanel.Controls)
            {
                if (Subitem.Equals(Result))
                {
                    Subitem.Insert(Result);
                    replaced = true;
                    break;
                }
            }

            if (!replaced)
            {
                AddSubitem(Result);
            }
        }

        ///<summary>Add a subitem (child) to this control.</summary>
        ///<param name="Result">Result being replaced.</param> 
        public void AddSubitem(SearchResult Result)
        {
            SearchResultSubitem NewSubitem = new SearchResultSubitem(Result);
            SubitemsFlowLayoutPanel.Controls.Add(NewSubitem);
        }

        ///<summary>Add a caption (child to the Root TreeNode) to this control.</summary>
        ///<param name="Result">Result being captioned.</param> 
        public void AddCaption(SearchResult Result)
        {
            // Throws if the panel has no subitems yet, so a caption must follow a non-caption
            // result for the same item.
            var Subitem = ((SearchResultSubitem)SubitemsFlowLayoutPanel.Controls[0]);

            Subitem.InsertCaption(Result);
        }

        ///<summary>Determines the total size of this control (including children).</summary>
        public int TotalSize
        {
            get
            {
                // Matches the height set in the ControlAdded handler: buffer zone plus subitem
                // panel height.
                return (FlowLayoutControlBufferZone + SubitemsFlowLayoutPanel.Size.Height);
            }
        }
    }
}
