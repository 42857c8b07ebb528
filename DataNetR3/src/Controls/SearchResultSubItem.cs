/*
 * A user control that shows one subtitle and description pair from a search result in two labels,
 * with the description label placed just right of the subtitle label. The control's Name is set to
 * the subtitle, so Insert, Equals and key lookups in a parent's Controls all match on it.
 */
#region using

using System.Drawing;
using System.Windows.Forms;
using IxtaVex.SearchEngine;

#endregion using

namespace DataNetR3.Controls
{
    public partial class SearchResultSubitem : UserControl
    {
        public SearchResultSubitem(SearchResult Result)
        {
            InitializeComponent();
            Name = Result.Subtitle;
            Subtitle = Result.Subtitle;
            Description = Result.Description;
        }

        public string Subtitle
        {
            get { return PropertyNameBox.Text; }
            set
            {
                PropertyNameBox.Text = value;
                // Each time the subtitle changes, the description label is moved to the subtitle
                // label's current right edge, at the same height.
                DescriptionBox.Location = new Point(PropertyNameBox.Location.X + PropertyNameBox.Width,
                    PropertyNameBox.Location.Y);
            }
        }

        public string Description
        {
            get { return DescriptionBox.Text; }
            set { DescriptionBox.Text = value; }
        }

        public void Insert(SearchResult Result)
        {
            // The description is replaced only when the result's subtitle equals the Name set at
            // construction. Otherwise nothing changes and "Mismatch" is written to the console.
            if (Result.Subtitle == Name) Description = Result.Description;
            else
                System.Console.Write("Mismatch");
        }

        public void InsertCaption(SearchResult Result)
        {
            // Unlike Insert, this overwrites both texts without comparing subtitles, and Name
            // keeps its first value.
            Subtitle = Result.Subtitle;
            Description = Result.Description;
        }

        public override bool Equals(object obj)
        {
            // A SearchResult counts as equal when its subtitle equals Name. Any other object uses
            // the base comparison.
            if (obj != null && obj.GetType() == typeof (SearchResult))
                return ((SearchResult) obj).Subtitle == Name;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public bool Matches(string SearchString)
        {
            // This is an ordinal, case-sensitive substring test on the description only, so an
            // empty search string matches every item.
            return Description.Contains(SearchString);
        }
    }
}
